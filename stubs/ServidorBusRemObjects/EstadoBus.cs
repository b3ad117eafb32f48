// What the bus server stand-in holds in memory, and its answer to each call. It starts empty.
// BusClassesServico calls bring the schedules, positions and alarms in: each schedule update is kept
// as the schedule itself (with its stops, vehicle and last position) and queued, as are positions
// and alarms. servicoBus calls read them out: the schedules' keys and records, and the queued
// updates, which getAll_ListasAtualizacoes hands over once.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using RemObjects.SDK;

namespace ServidorBusRemObjects
{
    public class EstadoBus
    {
        #region Atributos

        private readonly object trava = new object();
        private readonly Dictionary<int, JObject> linhas = new Dictionary<int, JObject>();
        private readonly Dictionary<int, JObject> veiculos = new Dictionary<int, JObject>();
        private readonly JArray metadados = new JArray();
        private JArray historicoPendente = new JArray();
        private JArray linhasPendentes = new JArray();
        private JArray alarmesPendentes = new JArray();
        private bool linhasAlteradas;

        #endregion

        /// <summary>
        /// Carries out the call the message holds and turns the message into its answer. A call
        /// the bus server does not have throws, and the caller answers with the error.
        /// </summary>
        public void Atender(BinMessage mensagem)
        {
            lock (trava)
            {
                JToken resultado = null;
                var chamada = mensagem.InterfaceName + "." + mensagem.MessageName;
                switch (chamada)
                {
                    case "servicoBus.carregarLinhasTabelasPk":
                        resultado = new JArray(linhas.Values.Select(l => new JObject
                        {
                            ["codigoLinhaTabela"] = l["codigo"],
                            ["LinhaTabelaGuid"] = l["LinhaTabelaGuid"]
                        }));
                        break;
                    case "servicoBus.carregarLinhasTabelas":
                        JObject linha;
                        resultado = linhas.TryGetValue(mensagem.ReadInt32("codigoLinhaTabela"), out linha) ? new JArray(linha) : new JArray();
                        break;
                    case "servicoBus.getAll_ListasAtualizacoes":
                        resultado = new JObject
                        {
                            ["listaHistorico"] = historicoPendente,
                            ["listaLinhasTabelas"] = linhasPendentes,
                            ["listaAlarmesBus"] = alarmesPendentes,
                            ["linhasTabelas_Del_Add"] = linhasAlteradas
                        };
                        historicoPendente = new JArray();
                        linhasPendentes = new JArray();
                        alarmesPendentes = new JArray();
                        linhasAlteradas = false;
                        break;
                    case "servicoBus.carregarMetadadosTabelasCampos":
                        resultado = metadados;
                        break;
                    case "servicoBus.verificaLinhaTabela_Del_Add":
                        resultado = linhasAlteradas;
                        linhasAlteradas = false;
                        break;
                    case "servicoBus.AtualizaFcv":
                        JObject atual;
                        if (linhas.TryGetValue(mensagem.ReadInt32("codigoFcv"), out atual))
                            linhasPendentes.Add(ParaAtualizacao(atual));
                        break;
                    case "servicoBus.recebeHistorico":
                        foreach (JObject veiculo in Lista(mensagem, "ListaVeiculosParam"))
                            veiculos[(int)veiculo["Codigo"]] = veiculo;
                        break;
                    case "BusClassesServico.AtualizarHistorico":
                        foreach (JObject posicao in Lista(mensagem, "AtualizacoesHistorico"))
                        {
                            historicoPendente.Add(posicao);
                            JObject daPosicao;
                            if (linhas.TryGetValue((int)posicao["codigoLinhaTabela"], out daPosicao))
                                daPosicao["linhasHistorico"] = new JArray(posicao);
                        }
                        break;
                    case "BusClassesServico.AtualizarTabelasLinhas":
                        foreach (JObject atualizacao in Lista(mensagem, "AtualizacoesTabelasLinhas"))
                        {
                            linhasPendentes.Add(atualizacao);
                            linhas[(int)atualizacao["codigo"]] = ParaLinha(atualizacao);
                        }
                        break;
                    case "BusClassesServico.InformarNovosAlarmesBus":
                        foreach (var alarme in Lista(mensagem, "ListaProcessadaBus"))
                            alarmesPendentes.Add(alarme);
                        break;
                    case "BusClassesServico.InformarLinhasTabelas_Del_Add":
                    case "BusClassesServico.RecarragarLinhasTabelas":
                        linhasAlteradas = true;
                        break;
                    default:
                        throw new InvalidOperationException("O servidor bus não tem a chamada " + chamada + ".");
                }

                mensagem.InitializeResponseMessage();
                if (resultado != null)
                    mensagem.Write("Result", resultado, typeof(JToken), StreamingFormat.Default);
            }
        }

        public string Resumo()
        {
            lock (trava)
                return string.Format("ServidorBusRemObjects: {0} linhas-tabelas, {1} veiculos; pendentes: {2} posicoes, {3} linhas-tabelas, {4} alarmes{5}.",
                    linhas.Count, veiculos.Count, historicoPendente.Count, linhasPendentes.Count, alarmesPendentes.Count,
                    linhasAlteradas ? ", linhas-tabelas incluidas ou excluidas" : "");
        }

        private static JArray Lista(BinMessage mensagem, string nome)
        {
            return (JArray)mensagem.Read(nome, typeof(JArray), StreamingFormat.Default) ?? new JArray();
        }

        /// <summary>
        /// The schedule as carregarLinhasTabelas gives it: the update's fields, its stops as
        /// linhasTerminais, its vehicle in ListaVeiculos, its crews (motoristas, cobradores: empty
        /// when the update names none) and the last position already known.
        /// </summary>
        private JObject ParaLinha(JObject atualizacao)
        {
            var linha = (JObject)atualizacao.DeepClone();
            linha["linhasTerminais"] = linha["linhasTerminaisAtualizacao"];
            linha.Remove("linhasTerminaisAtualizacao");
            linha["ListaVeiculos"] = new JArray(new JObject
            {
                ["codigoLinhaTabela"] = linha["codigo"],
                ["codigoVeiculo"] = linha["codigoVeiculo"],
                ["identificadorVeiculo"] = linha["identificadorVeiculo"],
                ["dataHoraInicio"] = linha["dataHoraInicio"]
            });
            linha["motoristas"] = linha["motoristas"] ?? new JArray();
            linha["cobradores"] = linha["cobradores"] ?? new JArray();
            JObject anterior;
            if (linhas.TryGetValue((int)linha["codigo"], out anterior) && anterior["linhasHistorico"] != null)
                linha["linhasHistorico"] = anterior["linhasHistorico"];
            return linha;
        }

        /// <summary>
        /// A kept schedule put back into the form of an update, to be handed over again.
        /// </summary>
        private static JObject ParaAtualizacao(JObject linha)
        {
            var atualizacao = (JObject)linha.DeepClone();
            atualizacao["linhasTerminaisAtualizacao"] = atualizacao["linhasTerminais"];
            atualizacao.Remove("linhasTerminais");
            atualizacao.Remove("ListaVeiculos");
            atualizacao.Remove("linhasHistorico");
            atualizacao.Remove("motoristas");
            atualizacao.Remove("cobradores");
            return atualizacao;
        }
    }
}
