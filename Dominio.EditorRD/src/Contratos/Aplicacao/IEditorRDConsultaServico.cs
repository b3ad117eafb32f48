using System;
using System.Collections.Generic;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;

namespace Dominio.EditorRD.Contratos.Aplicacao
{
    /// <summary>
    /// Representa um consulta do editor de relatórios diários 
    /// </summary>
    public interface IEditorRDConsultaServico : IDisposable
    {
        /// <summary>
        /// Carregar os relatorios diários com filtros para o ItemGridCount
        /// </summary>
        ItemGridCount<RDItemGrid> CarregarRelatoriosDiarios(int codigoEmpresa, int take, int skip, ObjetoFiltro filtroCache, TiposOrdenacaoGrid ordenacao, bool asc, int codigoUsuario);
        /// <summary>
        /// Carregar Macros dos itens da Filtro
        /// </summary>
        IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas);
        /// <summary>
        /// Carregar Operações dos itens da Filtro
        /// </summary>
        IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa);
        /// <summary>
        /// Carregar Veiculos RD Dados Basicos
        /// </summary>
        IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa);
        /// <summary>
        /// Carregar Apontamentos RD Dados Basicos
        /// </summary>
        IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro);
        /// <summary>
        /// Carregar Atividades Por Posição no Apropriadinha
        /// </summary>
        IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao);
        /// <summary>
        /// Gerar um código único para a RD
        /// </summary>
        string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao);
        /// <summary>
        /// Carregar Apontamentos por Veiculo
        /// </summary>
        VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem);
        /// <summary>
        /// Carregar os itens que serão utilizados para as regras de negocios do Filtro
        /// </summary>
        RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa);
        /// <summary>
        /// Aplicar filtro tela Principal
        /// </summary>
        bool AplicarFiltroRD(ObjetoFiltro filtro, int codigoUsuario);
        /// <summary>
        /// Remover filtro aplicado tela Principal
        /// </summary>
        bool LimparFiltro(int codigoUsuario);
        /// <summary>
        /// Carregar Filtros do Cache por usuario
        /// </summary>
        ObjetoFiltro CarregarFiltroCache(int codigoUsuario);
        /// <summary>
        /// Carregar Arvore da Macro tela Configuração
        /// </summary>
        IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro);
        /// <summary>
        /// Carregar as configurações cadastradas tela configuração
        /// </summary>
        IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa);
        /// <summary>
        /// Carregar os apontamentos do RD para edição Tela Principal
        /// </summary>
        RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origim);
        /// <summary>
        /// Carregar os apontamentos de visualização do RD;
        /// </summary>
        VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem);
        /// <summary>
        /// Carregar o historico da RD;
        /// </summary>
        IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual);
        /// <summary>
        /// Carregar o historico da RD;
        /// </summary>
        IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado);
        /// <summary>
        /// Carregar a lista de modelos de RD's
        /// </summary>
        ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip);
        /// <summary>
        /// Caregar apontamentos de modelo
        /// </summary>
        ModeloRDEdicao CarregarModeloRD(int codigo);
        /// <summary>
        /// Retornar o c´digo do setor
        /// </summary>
        int? CarregarCodigoSetor(int codigoSetorRealizado);
        /// <summary>
        /// Retornar o código se setor na configuração do setor manual
        /// </summary>
        int? CarregarCodigoSetor(string setor, string regional);
        /// <summary>
        /// Carregar detalhe do setor realizado
        /// </summary>
        SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem);
        /// <summary>
        /// Validar SetorRealizado com finalização
        /// </summary>
        bool ValidarFinalizacaoSetor(int codigoSetorRealizado);

        /// <summary>
        /// Loads a template in the report edit format, for use as a starting point.
        /// </summary>
        RDEdicao CarregarModelo(int codigo);

        /// <summary>
        /// Returns the odometer or hour meter reading of a vehicle for the given date, as text.
        /// </summary>
        string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data);
    }
}
