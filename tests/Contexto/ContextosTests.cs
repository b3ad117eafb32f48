using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using Xunit;

namespace Enterprise.Tests.Contexto
{
    public class ContextosTests
    {
        public static IEnumerable<object[]> Contextos()
        {
            yield return new object[] { typeof(global::Contexto.CadastroFormas.DB.ContextoCadastroFormas) };
            yield return new object[] { typeof(global::Contexto.Comum.DB.ContextoComum) };
            yield return new object[] { typeof(global::Contexto.DemandaTarefa.DB.ContextoDemandaTarefa) };
            yield return new object[] { typeof(global::Contexto.EditorLinhas.DB.ContextoEditorLinhas) };
            yield return new object[] { typeof(global::Contexto.EditorRotas.DB.ContextoEditorRotas) };
            yield return new object[] { typeof(global::Contexto.Operacao.DB.ContextoOperacao) };
            yield return new object[] { typeof(global::Contexto.RD.DB.ContextoRD) };
            yield return new object[] { typeof(global::Contexto.Setores.DB.ContextoSetores) };
            yield return new object[] { typeof(global::Contexto.Terminais.DB.ContextoTerminais) };
            yield return new object[] { typeof(global::Contexto.Veiculos.DB.ContextoVeiculos) };
            yield return new object[] { typeof(global::Contexto.VeiculosGenerico.DB.ContextoVeiculosGenerico) };
            yield return new object[] { typeof(global::Contexto.Controle.DB.ContextoControle) };
            yield return new object[] { typeof(global::Contexto.ChatWeb.DB.ContextoChatWeb) };
            yield return new object[] { typeof(global::Contexto.SetoresShape.DB.ContextoSetoresShape) };
            yield return new object[] { typeof(global::Contexto.Motoristas.DB.ContextoMotoristas) };
        }

        /// <summary>
        /// The maps a context registers must agree with its entities, or the data server fails on
        /// its first query.
        /// </summary>
        [Theory]
        [MemberData(nameof(Contextos))]
        public void Configurar_MontaOModeloNoFirebird(Type tipoContexto)
        {
            var contexto = Activator.CreateInstance(tipoContexto);
            var mapa = typeof(IContextoDominioMap<>).MakeGenericType(tipoContexto);
            var construtor = new DbModelBuilder();
            mapa.GetMethod("Configurar").Invoke(contexto, new object[] { construtor });

            var modelo = construtor.Build(new DbProviderInfo("FirebirdSql.Data.FirebirdClient", "3")).Compile();

            Assert.NotNull(modelo);
        }
    }
}
