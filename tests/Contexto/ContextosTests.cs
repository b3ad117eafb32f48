using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.Linq;
using Xunit;

namespace Enterprise.Tests.Contexto
{
    public class ContextosTests
    {
        /// <summary>
        /// Every context the theories below build. A context left out of this list is covered by
        /// neither theory.
        /// </summary>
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
            // Configurar is looked up on the closed IContextoDominioMap<T> interface. Reflection
            // on the interface method reaches it even when the context implements it explicitly.
            var contexto = Activator.CreateInstance(tipoContexto);
            var mapa = typeof(IContextoDominioMap<>).MakeGenericType(tipoContexto);
            var construtor = new DbModelBuilder();
            mapa.GetMethod("Configurar").Invoke(contexto, new object[] { construtor });

            // Building the model against the Firebird provider makes the store model. Compile then
            // fails when the maps cannot form a working model. "3" is the provider manifest token
            // passed with the invariant name.
            var modelo = construtor.Build(new DbProviderInfo("FirebirdSql.Data.FirebirdClient", "3")).Compile();

            Assert.NotNull(modelo);
        }

        /// <summary>
        /// Each departure tolerance of the company is read from its own column, and a user's vehicles
        /// are told apart by user and vehicle, wherever a context maps them.
        /// </summary>
        [Theory]
        [MemberData(nameof(Contextos))]
        public void Configurar_MapeiaAsToleranciasDaEmpresaEOsVeiculosDoUsuario(Type tipoContexto)
        {
            var contexto = Activator.CreateInstance(tipoContexto);
            var construtor = new DbModelBuilder();
            typeof(IContextoDominioMap<>).MakeGenericType(tipoContexto).GetMethod("Configurar").Invoke(contexto, new object[] { construtor });
            // Left uncompiled, because only the mapping metadata of the built model is read below.
            var modelo = construtor.Build(new DbProviderInfo("FirebirdSql.Data.FirebirdClient", "3"));

            // Maps each property name to every column it is mapped to, across all entity sets of
            // the context. A name the context does not map gives an empty sequence, so contexts
            // without these properties pass.
            var colunas = modelo.ConceptualToStoreMapping.EntitySetMappings.SelectMany(m => m.EntityTypeMappings).SelectMany(m => m.Fragments)
                .SelectMany(f => f.PropertyMappings).OfType<ScalarPropertyMapping>().ToLookup(m => m.Property.Name, m => m.Column.Name);
            foreach (var coluna in colunas["BusTolerDeltaSaidaAtrasada"])
                Assert.Equal("BUS_TOLER_DELTA_SAIDA_ATRASADA", coluna);
            foreach (var coluna in colunas["BusTolerDeltaSaidaAdiantada"])
                Assert.Equal("BUS_TOLER_DELTA_SAIDA_ADIANTADA", coluna);
            // Only contexts that map VeiculosUsuario are checked. Its key must hold two
            // properties, not one.
            foreach (var veiculosUsuario in modelo.ConceptualModel.EntityTypes.Where(t => t.Name == "VeiculosUsuario"))
                Assert.Equal(2, veiculosUsuario.KeyProperties.Count);
        }

        /// <summary>The odometer, two integers in the database, reads and writes the same in any culture.</summary>
        [Fact]
        public void Hodometro_LidoEGravadoEmQualquerCultura()
        {
            // The thread's culture is saved here and put back in finally, so later tests on this
            // thread keep their own culture.
            var cultura = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Hodometro1 holds the integer part and Hodometro2 the thousandths: 1234 and 56
                // read as 1234.056.
                Assert.Equal(1234.056, new global::Contexto.CadastroFormas.Entidades.LinhaTerminal { Hodometro1 = 1234, Hodometro2 = 56 }.Hodometro.Value, 3);

                // Writing splits the value the same way: 1234.5 becomes 1234 and 500.
                var terminal = new global::Contexto.CadastroFormas.Entidades.LinhaTerminal { Hodometro = 1234.5 };
                Assert.Equal(1234, terminal.Hodometro1);
                Assert.Equal(500, terminal.Hodometro2);
            }
            finally
            {
                CultureInfo.CurrentCulture = cultura;
            }
        }
    }
}
