using Enterprise.Tests.Site;
using System;
using System.Net;
using System.Text;
using Xunit;

namespace Enterprise.Tests.Site
{
    /// <summary>
    /// One screen of each controller of DemandaTarefa, QuadroConvocacoes, EditorLinhas, EditorRotas, Terminais, Setores,
    /// SetoresShape, Veiculos, VeiculosGenerico, EditorRD, Autenticador and AssistenteDeOperacao, rendered by its action
    /// on the running site with what the action hands to its view.
    /// </summary>
    public class TelasTests
    {
        /// <summary>
        /// Each expected text is something the action hands its view, often the code from the query
        /// string shown back. Rows with a URL check the page's script instead.
        /// </summary>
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
        [InlineData("Setores/Contestacao/Detalhes?codigoSetor=400031&dt=2026-12-13", "(400031)</p>")]
        [InlineData("Setores/Error/Index?message=Erro%20400031", "<h2>Erro 400031</h2>")]
        [InlineData("Setores/Setores/Detalhes?codigoSetor=400031&dt=2026-12-13", "<h1>Setor - ")]
        [InlineData("Setores/SetoresSource/Index", "/Setores/SetoresSource/MontarIconeMarkerAzul")]
        [InlineData("SetoresShape/SetoresShapeDetalhes/Detalhes?codigoVeiculo=400031", "Veículo: 400031")]
        [InlineData("Veiculos/Veiculos/Index?Visao=Veiculos&Acao=Detalhes&Data=400031", "Perspectiva: SinoticoVeiculosDetalhesPerspectiva")]
        [InlineData("Veiculos/VeiculoDetalhes/DetalheHistoricoVeiculos", "<h1>Histórico de veículos</h1>")]
        [InlineData("VeiculosGenerico/VeiculoGenericoDetalhes/Index?Data=400031", "Dados: 400031")]
        [InlineData("VeiculosGenerico/VeiculosGenerico/Index?Visao=Veiculos&Acao=Detalhes&Data=400031", "Data: 400031")]
        [InlineData("EditorRD/VisualizarRD?codigo=400031&origem=2", "RD: 400031")]
        [InlineData("Autenticador/DadosLogin/Index", "<h1>Dados de login</h1>")]
        [InlineData("Alertas/Index", "/Alertas/CarregarAlertas?")]
        [InlineData("Configuracoes/Index", "/Configuracoes/ConsultaVersao")]
        [InlineData("Mensagens/Index", "/Mensagens/CarregarMensagensRapidas?")]
        public void Tela_MostraOQueSuaAcaoEntrega(string caminho, string esperado)
        {
            // PainelFinal takes p as the Base64 of UTF-8 "300004;1": 8 bytes give 12 characters
            // ending in one '='. The escaping keeps '+', '/' and '=' intact in the query, and the
            // page shows the value decoded.
            if (caminho.EndsWith("p="))
                caminho += Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes("300004;1")));

            var resposta = SiteTeste.Get(caminho);

            Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
            Assert.Contains(esperado, resposta.Texto());
        }
    }
}
