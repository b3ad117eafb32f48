/*
 * Declares the data-level command service for forms, where each operation (save, import, delete,
 * update, activate) takes a single command object instead of loose parameters and answers with a
 * RespostaComando.
 */
using System;

namespace Dominio.CadastroFormas.Contratos.Dados
{
    using Dominio.CadastroFormas.Especificacao.Comandos;
    using Dominio.CadastroFormas.ObjetoValor;

    public interface ICadastroFormasComandoServicoDados : IDisposable
    {
        #region [ Comandos para Aplicação Servico de Dados ]
        InfraEstrutura.RespostaComando SalvarForma(SalvarFormaComando comando);
        InfraEstrutura.RespostaComando ImportarForma(ImportarFormaComando comando);

        InfraEstrutura.RespostaComando ExcluirForma(ExcluirFormaComando comando);

        InfraEstrutura.RespostaComando AtualizarForma(AtualizarFormaComando comando);
        InfraEstrutura.RespostaComando AtivarForma(AtivarFormaComando comando);
        #endregion
    }
}
