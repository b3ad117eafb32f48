using Contexto.EditorRotas.DB;
using Enterprise.Tests.ServidorDados;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Data.Entity;
using System.Transactions;
using Unity;
using Xunit;

namespace Enterprise.Tests.InfraEstruturaGeral
{
    /// <summary>
    /// A command scope whose connection cannot be opened ends before its error leaves the constructor.
    /// </summary>
    public class ContextoTransacaoTests
    {
        [Fact]
        public void ConexaoQueNaoAbre_NaoDeixaTransacaoAmbiente()
        {
            var contexto = ServidorDadosTeste.Container.Value.Resolve<IContextoComandoDominio<ContextoEditorRotas>>();
            ((DbContext)contexto).Database.Connection.ConnectionString = "DataSource=127.0.0.1;Port=1;Database=/nao/existe.fdb;User=SYSDBA;Password=masterkey";

            Assert.ThrowsAny<Exception>(() => new ContextoTransacao<ContextoEditorRotas>(contexto));

            Assert.Null(Transaction.Current);
        }
    }
}
