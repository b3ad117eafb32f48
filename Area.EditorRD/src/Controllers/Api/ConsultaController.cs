using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using InfraEstrutura;
using System;
using System.Collections.Generic;
using System.Web.Http;

namespace Area.EditorRD.Controllers.Api
{
	/// <summary>
	/// Queries served to EditorRDConsultaServicoCache (api/EditorRD/Consulta/...). Each action hands
	/// its query-string values on to the data service and returns its answer; origin values arrive
	/// as the enum's integer value, dates in the universal sortable pattern ("2020-03-05 14:30:00Z").
	/// </summary>
	public class ConsultaController : ApiController
	{
		private readonly IEditorRDConsultaServicoDados _servico;

		public ConsultaController(IEditorRDConsultaServicoDados servico)
		{
			_servico = servico;
		}

		/// <summary>
		/// The filter comes in the POST body, the paging values in the query string. The caller
		/// reads the reply as a JSON text and deserializes it itself, so the page goes back as that
		/// text. The sort column and direction are accepted as the caller sends them; the data
		/// procedure orders the rows itself, so they are not handed on.
		/// </summary>
		[HttpPost, ActionName("CarregarRelatoriosDiarios")]
		public string CarregarRelatoriosDiarios(ObjetoFiltro filtro, int codigoEmpresa, int take, int skip, int codigoUsuario,
			TiposOrdenacaoGrid? ordenacao = null, bool? asc = null)
		{
			var pagina = _servico.CarregarRelatoriosDiariosProcedure(codigoEmpresa, take, skip, filtro ?? new ObjetoFiltro(), codigoUsuario);
			return pagina.ToJson();
		}

		[HttpGet, ActionName("CarregarVeiculos")]
		public IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa) => _servico.CarregarVeiculos(codigoEmpresa);

		[HttpGet, ActionName("CarregarFuncoes")]
		public IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro) => _servico.CarregarFuncoes(codigoMacro);

		[HttpGet, ActionName("CarregarAtividadesPorPosicao")]
		public IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao) => _servico.CarregarAtividadesPorPosicao(codigoMacro, posicao);

		[HttpGet, ActionName("CarregarMacros")]
		public IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas) => _servico.CarregarMacros(codigoOperacao, todas);

		[HttpGet, ActionName("CarregarOperacoes")]
		public IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa) => _servico.CarregarOperacoes(codigoEmpresa);

		[HttpGet, ActionName("GerarCodigoUnicoPorRD")]
		public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao) => _servico.GerarCodigoUnicoPorRD(codigoVeiculo, dataExecucao);

		[HttpGet, ActionName("CarregarApontamentosPorVeiculo")]
		public VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem) => _servico.CarregarApontamentosPorVeiculo(codigo, codigoEmpresa, origem);

		[HttpGet, ActionName("CarregarItensFiltro")]
		public RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa) => _servico.CarregarItensFiltro(codigoUsuario, codigoEmpresa);

		[HttpGet, ActionName("CarregarMacroArvore")]
		public IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro) => _servico.CarregarMacroArvore(codigoMacro);

		[HttpGet, ActionName("CarregarConfiguracoes")]
		public IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa) => _servico.CarregarConfiguracoes(codigoEmpresa);

		/// <summary>
		/// The caller sends the origin under the key "origim".
		/// </summary>
		[HttpGet, ActionName("CarregarRDEdicao")]
		public RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origim) => _servico.CarregarRDEdicao(codigoEmpresa, codigo, origim);

		[HttpGet, ActionName("CarregarVisualizacaoRD")]
		public VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem) => _servico.CarregarVisualizacaoRD(codigoEmpresa, codigo, origem);

		[HttpGet, ActionName("CarregarHistoricoRD")]
		public IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual) => _servico.CarregarHistoricoRD(codigoSetorManual);

		[HttpGet, ActionName("CarregarHistoricoRDAutomatica")]
		public IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado) => _servico.CarregarHistoricoRDAutomatica(codigoSetorRealizado);

		/// <summary>
		/// Two actions share this name; Web API picks one by the query-string keys sent
		/// (codigoSetorRealizado, or setor and regional).
		/// </summary>
		[HttpGet, ActionName("CarregarCodigoSetor")]
		public int? CarregarCodigoSetor(int codigoSetorRealizado) => _servico.CarregarCodigoSetor(codigoSetorRealizado);

		[HttpGet, ActionName("CarregarCodigoSetor")]
		public int? CarregarCodigoSetorPorDescricao(string setor, string regional) => _servico.CarregarCodigoSetor(setor, regional);

		[HttpGet, ActionName("CarregarDetalheSetorRealizado")]
		public SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem) => _servico.CarregarDetalheSetorRealizado(codigo, origem);

		[HttpGet, ActionName("ValidarFinalizacaoSetor")]
		public bool ValidarFinalizacaoSetor(int codigoSetorRealizado) => _servico.ValidarFinalizacaoSetor(codigoSetorRealizado);

		[HttpGet, ActionName("CarregarModelosItemGrid")]
		public ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip) => _servico.CarregarModelosItemGrid(codigoEmpresa, take, skip, useTakeSkip);

		[HttpGet, ActionName("CarregarModeloRD")]
		public ModeloRDEdicao CarregarModeloRD(int codigo) => _servico.CarregarModeloRD(codigo);

		[HttpGet, ActionName("CarregarModelo")]
		public RDEdicao CarregarModelo(int codigo) => _servico.CarregarModelo(codigo);

		/// <summary>
		/// The caller reads the reply as raw text (GetString).
		/// </summary>
		[HttpGet, ActionName("CarregarHodometroHorimetro")]
		public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data) => _servico.CarregarHodometroHorimetro(codigoVeiculo, data);
	}
}
