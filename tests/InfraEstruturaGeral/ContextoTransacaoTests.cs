/*
 * Checks two things about ContextoTransacao, using contexts resolved from the data server's test
 * container. In the first, the command context's connection string points at an address that
 * cannot be reached, and the constructor's failure must leave no ambient transaction on the
 * thread. In the second, a read runs through the query service inside the scope, and then a
 * separate connection is opened and used.
 */
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Contexto.EditorRotas.DB;
using Enterprise.Tests.ServidorDados;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Transactions;
using Unity;
using Xunit;

namespace Enterprise.Tests.InfraEstruturaGeral
{
    /// <summary>
    /// A command scope whose connection cannot be opened ends before its error leaves the constructor, and a
    /// read made inside a command's scope leaves no transaction on the connection it hands back to the pool.
    /// </summary>
    public class ContextoTransacaoTests
    {
        [Fact]
        public void ConexaoQueNaoAbre_NaoDeixaTransacaoAmbiente()
        {
            // The loopback address with port 1 and a database path that does not exist give a
            // connection string whose open cannot succeed.
            var contexto = ServidorDadosTeste.Container.Value.Resolve<IContextoComandoDominio<ContextoEditorRotas>>();
            ((DbContext)contexto).Database.Connection.ConnectionString = "DataSource=127.0.0.1;Port=1;Database=/nao/existe.fdb;User=SYSDBA;Password=masterkey";

            Assert.ThrowsAny<Exception>(() => new ContextoTransacao<ContextoEditorRotas>(contexto));

            // If Transaction.Current is not null here, the failed constructor left a scope open on
            // this thread.
            Assert.Null(Transaction.Current);
        }

        [Fact]
        public void LeituraNaTransacaoDoComando_DevolveAConexaoSemTransacao()
        {
            // Resolving from a child container keeps what it builds apart from the root container
            // that other tests share.
            var escopo = ServidorDadosTeste.Container.Value.CreateChildContainer();
            using (new ContextoTransacao<ContextoEditorRotas>(escopo.Resolve<IContextoComandoDominio<ContextoEditorRotas>>()))
            {
                escopo.Resolve<IConsultaEntidadesDominioServico<ContextoComum>>().CarregarTodos<FlagStatus>().ToList();

                // Suppress keeps this connection out of the command's ambient transaction. The
                // test has no Assert: it passes when opening a connection with the same connection
                // string and beginning a transaction on it does not throw.
                using (new TransactionScope(TransactionScopeOption.Suppress))
                using (var conexao = new FbConnection(ConfigurationManager.ConnectionStrings["ServidorDadosContexto"].ConnectionString))
                {
                    conexao.Open();
                    conexao.BeginTransaction().Dispose();
                }
            }
        }
    }
}
