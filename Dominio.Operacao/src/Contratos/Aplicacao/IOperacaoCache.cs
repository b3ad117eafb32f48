/*
 * Contract for a store of FcvOP records keyed by integer FCV code, with each FCV's current
 * position, vehicle lines and linked users. Per-connection filter state is keyed by the connection
 * id string that FiltrarFCVs, RemoverFiltroCache and ReAssociarGuidUsuario share, the last also
 * taking the previous id to relink.
 */
using Contexto.Comum.Entidades;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using System.Collections.Generic;
namespace Dominio.Operacao.Contratos.Aplicacao {
	public interface IOperacaoCache {
		IEnumerable<FcvOP> FiltrarFCVs(string connectionId, FiltroUsuario filtros, Dictionary<int, List<Veiculo>> operacoesVeiculos, int codigoEmpresa);

		List<string> CarregarUsuariosPorFCV(int codigoFCV);

		void RemoverFiltroCache(string connectionId);

		void AdicionarFCV(FcvOP fcv);

		void AdicionarListaFCV(List<FcvOP> fcvs);

		FcvOP CarregarFCVPorCodigo(int codigoFCV);

		PosicaoOP CarregarPosicaoAtual(int codigoFCV);

		void AtualizarPosicao(PosicaoAtualizacao posicao);

		List<int> BuscarFcvsPorUsuario(string usuario, List<int> fcvs);

		void RemoverFCV(int codigoFCV);

		void RemoverFCVsPorCodigos(int[] codigosFCV);

		void RemoverUsuarioFCVs(string Usuario);

		void ReAssociarGuidUsuario(string lastGuid, string connectionId, List<FcvOP> fcvs);

		/// <summary>
		/// LimparCacheFCVS and CarregarCodigosFCV return integer FCV codes rather than records.
		/// </summary>
		List<int> LimparCacheFCVS();

		void CarregarVeiculoLinhas(List<FcvOP> lista);

		void CarregarVeiculoLinhasPorFCV(FcvOP fcv);

		IEnumerable<PlanejamentoLinhaVeiculosOP> CarregarPlanejamentoTempoReal();

		List<int> CarregarCodigosFCV();
	}
}
