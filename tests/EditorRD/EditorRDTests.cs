using Enterprise.Tests.Site;
using Newtonsoft.Json.Linq;
using System;
using Xunit;

namespace Enterprise.Tests.EditorRD
{
    /// <summary>
    /// The RD editor's commands that write on their own Dapper transaction inside the command's
    /// scope: an RD of a sector is saved, and its completed sector is recovered to the original.
    /// </summary>
    public class EditorRDTests
    {
        [Fact]
        public void SalvarRD_ERecuperarRdOriginalAutomatica()
        {
            const int codigo = 700003;
            // Update or insert matching codigo keeps a single sector row across reruns.
            SiteTeste.Sql("update or insert into setores (codigo, codigomacrosetor, codigotipo, descricao, apagado, ativo) values (@p0, 1, 1, 'Setor 700003', 'F', 'T') matching (codigo)", codigo);
            var dia = DateTime.Today.ToString("yyyy-MM-dd");

            // Two pointings an hour apart, with the odometer at 100 and then 120, make up the RD
            // of the sector on today's date.
            var resposta = SiteTeste.Post("EditorRD/SalvarRD", "CodigoSetor", codigo.ToString(), "CodigoVeiculo", codigo.ToString(),
                "DataExecucao", dia, "CodigoMacro", "1", "Turno", "D",
                "ListaApontamentos[0].DataHoraApontamento", dia + "T08:00:00", "ListaApontamentos[0].CodigoMacroArvore", "1", "ListaApontamentos[0].Hodometro", "100",
                "ListaApontamentos[1].DataHoraApontamento", dia + "T09:00:00", "ListaApontamentos[1].CodigoMacroArvore", "2", "ListaApontamentos[1].Hodometro", "120");
            var salvo = JObject.Parse(resposta.Texto());
            Assert.True((bool)salvo["IsSucesso"], salvo.ToString());
            // Resposta is itself a JSON string, so it is parsed a second time to get the completed
            // sector's code.
            var setorRealizado = (int)JObject.Parse((string)salvo["Resposta"])["CodigoSetorRealizado"];

            var recuperado = JObject.Parse(SiteTeste.Post("EditorRD/RecuperarRdOriginalAutomatica", "codigoSetorRealizado", setorRealizado.ToString()).Texto());
            Assert.True((bool)recuperado["IsSucesso"], recuperado.ToString());
            // After recovery, the completed sector carries status P.
            Assert.Equal("P", SiteTeste.Sql("select status from setores_realizados where codigo = @p0", setorRealizado));
        }
    }
}
