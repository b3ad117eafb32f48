/*
 * Declares the application-level command service for forms: save, update, delete and activate,
 * plus import from a byte array for an entity and company code. Each operation answers with a
 * RespostaComando, and callers release implementations through Dispose.
 */
using System;

namespace Dominio.CadastroFormas.Contratos.Aplicacao
{
    using Dominio.CadastroFormas.ObjetoValor;

    public interface ICadastroFormasComandoServico : IDisposable
    {
        #region [ Comandos para Aplicação Servico ]
        InfraEstrutura.RespostaComando SalvarForma(FormaOV forma);
        InfraEstrutura.RespostaComando ImportarForma(int CodigoEntidade, int CodigoEmpresa, byte[] arquivo);

        InfraEstrutura.RespostaComando AtualizarForma(FormaOV forma);

        InfraEstrutura.RespostaComando ExcluirForma(int codigoForma, int codigoGrupoEntidade);

        InfraEstrutura.RespostaComando AtivarForma(int codigoForma, int codigoGrupoEntidade);
        #endregion
    }
}
