using Enterprise.Tests.Site;
using System;
using System.Net;
using System.Text;
using Xunit;

namespace Enterprise.Tests.Telas19
{
    /// <summary>
    /// One screen of each controller of DemandaTarefa, QuadroConvocacoes, EditorLinhas, EditorRotas and Terminais,
    /// rendered by its action on the running site with what the action hands to its view.
    /// </summary>
    public class TelasTests
    {
        [Theory]
        [InlineData("DemandaTarefa/Demanda/Index?codigoDemanda=300001", "Demanda: 300001")]
        [InlineData("DemandaTarefa/Tarefa/Index?codigoTarefa=300002", "Tarefa: 300002")]
        [InlineData("DemandaTarefa/FiscolApp/Index", "<h1>FiscolApp</h1>")]
        [InlineData("QuadroConvocacoes/QuadroConvocacoes/TermoConvocacao", "Matrícula: XXXXX")]
        [InlineData("EditorLinhas/EditorLinhas/Editar?linha=300003&acao=1", "Linha: 300003")]
        [InlineData("EditorRotas/Etapa1/Index", "<h1>Editor de Rotas - Etapa 1</h1>")]
        [InlineData("EditorRotas/Etapa2/Index", "<h1>Editor de Rotas - Etapa 2</h1>")]
        [InlineData("EditorRotas/Etapa3/Index", "<h1>Editor de Rotas - Etapa 3</h1>")]
        [InlineData("EditorRotas/Etapa4/Index", "<h1>Editor de Rotas - Etapa 4</h1>")]
        [InlineData("Terminais/Dispositivos/Index", "<h1>Dispositivos</h1>")]
        [InlineData("Terminais/Instalador/Index", "<h1>Instalador</h1>")]
        [InlineData("Terminais/Paineis/Index", "<h1>Painéis</h1>")]
        [InlineData("Terminais/PainelFinal/Index?p=", "Painel: 300004;1")]
        public void Tela_MostraOQueSuaAcaoEntrega(string caminho, string esperado)
        {
            if (caminho.EndsWith("p="))
                caminho += Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes("300004;1")));

            var resposta = SiteTeste.Get(caminho);

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains(esperado, resposta.Texto());
        }
    }
}
