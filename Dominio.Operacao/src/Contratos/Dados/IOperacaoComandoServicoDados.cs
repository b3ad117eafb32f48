using System;
using InfraEstrutura;
using Contexto.Operacao.Entidades;
using System.Collections.Generic;
using Dominio.Operacao.Especificacao.Comandos;
using Dominio.Operacao.ObjetoValor;

namespace Dominio.Operacao.Contratos.Dados
{
    public interface IOperacaoComandoServicoDados : IDisposable
    {
        /// <summary>
        /// OPERACAO - Tratar alarme
        /// </summary>
        /// <param name="comando">Objeto de comando para realizar o tratamento com o alarme</param>
        /// <returns>Entidade de alarme tratado</returns>
        VeiculoAlarme TratarAlarme(TratarAlarmeComando comando);

        /// <summary>
        /// OPERACAO - Tratar alarme comboio
        /// </summary>
        /// <param name="comando">Objeto de comando para realizar o tratamento com o alarme</param>
        /// <returns>Entidade de alarme tratado</returns>
        VeiculoAlarme TratarAlarmeComboio(TratarAlarmesComboioComando comando);

        /// <summary>
        /// OPERACAO - Altera os terminais da quebra do planejamento
        /// </summary>
        /// <param name="comandos">Objeto de comando com data e código do terminal para edição</param>
        /// <returns>Verdadeiro para edição realizada com sucesso e falso para edição com problemas</returns>
        bool AlterarTerminaisQuebraPlanejamento(List<TerminalQuebraPlanejamentoComando> comandos);

        /// <summary>
        /// OPERACAO - Altera os terminais adiantados e atrasados
        /// </summary>
        /// <param name="comando">Objeto de comando com data e código do terminal para edição</param>
        /// <returns>Verdadeiro para edição realizada com sucesso e falso para edição com problemas</returns>
        bool AlterarTerminaisAdiantadoAtrasado(TerminalAdiantadoOuAtrasadoComando comando);

        /// <summary>
        /// OPERACAO - Inclusão de suplencia e chofer de BI
        /// </summary>
        /// <param name="incluir">Comando deinclusão de BI</param>
        /// <returns>Se inseriu com sucesso ou não</returns>
        bool IncluirBI(IncluirBIComando incluir);

        /// <summary>
        /// OPERACAO - Editar alarme
        /// </summary>
        /// <param name="comando">Comando de edição do alarme</param>
        /// <returns>Dados da edição realizada</returns>
        VeiculosAlarmesEditadosDE EditarAlarme(EditarAlarmeComando comando);

        /// <summary>
        /// OPERACAO - Editar alarme comboio
        /// </summary>
        /// <param name="comandoEditarComboio">Comando de edição do alarme</param>
        /// <returns>Dados da edição realizada</returns>
        VeiculoAlarme EditarAlarmeComboio(EditarAlarmeComboioComando comandoEditarComboio);

        /// <summary>
        /// OPERACAO - Salva a Estrutura Original dos Terminais antes da correção
        /// </summary>
        /// <param name="comandos">Lista com comandos de correção</param>
        /// <returns>Estrutura dos Terminais Originais Salva</returns>
        bool SalvarEstruturaOriginalTerminais(List<CorrecaoTerminalComando> comandos);

        ///<summary>
        /// OPERACAO - Reverte a Estrutura Original dos Terminais antes da correção
        /// </summary>
        /// <param name="reversao">Lista com comandos de correção</param>
        /// <returns>Terminais Revertidos</returns>
        bool ReverterEstruturaOriginalTerminais(List<ReverterCorrecaoTerminalComando> reversao);

        /// <summary>
        /// OPERACAO - Tratar grupo de alarmes
        /// </summary>
        /// <param name="comandos">Lista de comandos para realizar o tratamento com o alarme</param>
        /// <returns>Entidade de alarme tratado</returns>
        List<VeiculoAlarme> TratarGrupoAlarmes(List<TratarAlarmeComando> comandos);

        /// <summary>
        /// OPERACAO - Editar alarmes na grade
        /// </summary>
        /// <param name="comandos">Lista de comandos de edição do alarme</param>
        /// <returns>Lista de Dados da edição realizada</returns>
        List<VeiculosAlarmesEditadosDE> EditarGrupoAlarmes(List<EditarAlarmeComando> comandos);

        /// <summary>
        /// OPERACAO - Altera os terminais adiantados e atrasados na grade
        /// </summary>
        /// <param name="comandos">Objeto de comando com data e código do terminal para edição</param>
        /// <returns>Verdadeiro para edição realizada com sucesso e falso para edição com problemas</returns>
        bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<TerminalAdiantadoOuAtrasadoComando> comandos);

        /// <summary>
        /// OPERACAO - Finaliza a Fcv
        /// </summary>
        /// <param name="comando">Comando para finalizar FCV</param>
        /// <returns>Fcv do id passado</returns>
        LinhaTabela FinalizarFCV(FinalizarFCVComando comando);

        /// <summary>
        /// OPERACAO - Salvar ou Manter os filtros do usuario
        /// </summary>
        /// <param name="filtroComando">Comando filtro do usuario</param>
        /// <returns>Verdadeiro para salvar, falso qualquer outro caso</returns>
        bool ManterFiltroUsuario(FiltroUsuarioComando filtroComando);

        /// <summary>
        /// OPERACAO - Salvar Forma referência da FCV
        /// </summary>
        /// <param name="comando">Comando forma referência</param>
        /// <returns> Resposta para salvar com a forma de referência</returns>
        RespostaComando SalvarFormaReferencia(SalvarFormaReferenciaComando comando);

        /// <summary>
        /// OPERACAO - Aprovar Fcv
        /// </summary>
        /// <param name="comando">Fcv a ser aprovada</param>
        /// <returns>Resposta para aprovar a fcv</returns>
        bool AprovarFCV(AprovarFCVComando comando);

        /// <summary>
        /// OPERACAO - Salvar editar Fcv
        /// </summary>
        /// <param name="comando">Fcv a ser editada </param>
        /// <returns>Resposta para editar a fcv</returns>
        RespostaComando SalvarEdicaoFCV(SalvarEdicaoFCVComando comando);
    }
}
