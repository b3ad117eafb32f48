/*
 * Builds a JSON description of a rotograma alarm for one vehicle. It reads the rotograma code,
 * line code and itinerary value from the alarm's info entries. It then collects that rotograma's
 * points from the line's links that are in force and from their detours, and loads the vehicle's
 * position history around the alarm time. For most alarm types, HelperDetalhes splits that history
 * into stretches; for DetalheBaixaVelocidadePonto a narrower window around the stop is used
 * instead. If the rotograma cannot be matched, a reduced object without history is returned early.
 */
#region Includes

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using Dominio.Comum.Extensoes;
using ServicoTabelaHorario;
using Area.Operacao.Extensions;
using Area.Operacao.Helpers.Detalhes;
using Area.Operacao.Helpers;
using Area.Operacao.Models;
using Area.Operacao.Models.Apontamentos;
using Area.Operacao.Models.Baixas_Viagem;
using Area.Operacao.Models.CaronaItinerario;
using Area.Operacao.Models.DetalheJornada;
using Area.Operacao.Models.Manutencao;
using Area.Operacao.Models.PontoParada;
using Area.Operacao.Models.UploadFotos;
using Comum.Resources;
using Contexto.Comum.Entidades;
using Contexto.Operacao.Entidades;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.Servicos.Util;
using Dominio.Comum.Util.CSV;
using Dominio.GestaoFrota.ObjetoValor.Configuracoes;
using Dominio.GestaoFrota.Servicos.Aplicacao.ConsultaEventoMotorista;
using Dominio.Operacao.Atividades;
using Dominio.Operacao.Atividades.Bilhetagem;
using Dominio.Operacao.Contratos.Aplicacao;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.TempoReal;
using Dominio.Operacao.PontosParada;
using Dominio.Operacao.Servicos.Aplicacao.ConsultarMapaComposicaoFrotaJornada;
using Dominio.Operacao.Servicos.Aplicacao.Relatorios.ConsultarDocumentosDesembarcados;
using Dominio.Operacao.Servicos.Aplicacao.Relatorios.ConsularDocumentosDesembarcadosGestao;
using Dominio.Operacao.Servicos.Aplicacao.Relatorios.Documentos_Desembarcados;
using Dominio.Operacao.Servicos.Aplicacao.Relatorios.GerarRelatorioBaixasGestao;
using Dominio.Operacao.TabelaHorario;
using Dominio.Operacao.Validacoes;
using Infraestrutura.AcessoDados;
using Dalnolia.Infra.RabbitMQ;
using Dalnolia.Infra.RabbitMQ.Setup;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dominio.Operacao.Integracao.Modelos;

using System.Web.Http.Controllers;

#endregion

namespace Area.Operacao.Controllers
{
    [HandleError]
    [Authorize]
    public partial class DetalhesController : System.Web.Mvc.Controller
    {

        /// <summary>
        /// The codigoLinha argument is overwritten from the alarm's second info entry, so the
        /// caller's value never reaches the queries below.
        /// </summary>
        private string BuscarAlarmeRotograma(VeiculoAlarme alarme, int codigoLinha, int codigoFcv, TiposAlarme tipo)
        {
            var historicos = new List<List<HistoricoModel>>();
            // Minutes on each side of the alarm for the stop branch, e.g. an alarm at 10:00 gives
            // a 09:58 to 10:02 window.
            var ParametroConfiguracaoMinutosAntesDepoisRotogramaParada = 2;

            // Ignoring reference loops stops circular entity navigation from throwing. Ignoring
            // defaults drops false, zero and null properties from the output, so e.g. Historicos =
            // false or an itinerary value of 0 is not written.
            var jsonSetting = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore
            };

            string[] lines = null;

            // Ordering by Codigo fixes the positions: entry 0 is the rotograma code, 1 the line
            // code, 2 the itinerary value.
            var arquivo = alarme.VeiculosAlarmesInfDin.OrderBy(t => t.Codigo).Select(t => t.Informacao).ToList();
            // The info list is padded to at least three entries so that lines[2] can be read. The
            // padding adds only one entry, so with fewer than two entries lines[1] still throws.
            // When padded, lines[2] is empty and is read as 0 further down.
            if (arquivo.Count < 3) arquivo.Add(string.Empty);
            lines = arquivo.ToArray();

            var codigoRotograma = Convert.ToInt32(lines[0]);
            codigoLinha = Convert.ToInt32(lines[1]);

            // The history window is the alarm time plus or minus this period, e.g. 15 minutes by
            // default turns 10:00 into 09:45 to 10:15.
            var periodo = alarme.Empresa.SinoticoDetalhesTempo ?? TimeSpan.FromMinutes(15);
            var dataDe = alarme.DataHoraAlarme.Value.Add(-periodo);
            var dataAte = alarme.DataHoraAlarme.Value.Add(periodo);

            // A link is kept when either validity bound is missing, or when the alarm time lies
            // inclusively between both bounds.
            var enlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcvTeste(codigoLinha).Where(e => (!e.VigenciaDe.HasValue || !e.VigenciaAte.HasValue || (e.VigenciaDe <= alarme.DataHoraAlarme && alarme.DataHoraAlarme <= e.VigenciaAte))).OrderBy(e => e.Codigo).ToList();
            var enlaceDesvios = _servicoConsulta.CarregarEnlacesDesviosPorEnlaces(enlaces.Select(e => e.Codigo).ToList());

            var enlaceRotograma = new List<LinhaEnlaceItinerario>();
            var enlaceRotogramaDesvio = new List<EnlaceDesvioPonto>();

            // Links are scanned in parallel under a lock, so the order in which their points land
            // in the list is arbitrary; the output sorts by Sequencia at the end.
            enlaces.AsParallel().ForAll(e => { lock (enlaceRotograma) enlaceRotograma.AddRange(e.LinhasEnlacesItinerarios.Where(i => (i.CodigoRotograma == codigoRotograma)).OrderBy(c => c.Codigo).ToList()); });
            enlaceDesvios.AsParallel().ForAll(e => { lock (enlaceRotogramaDesvio) enlaceRotogramaDesvio.AddRange(e.Pontos.Where(i => (i.CodigoRotograma == codigoRotograma)).OrderBy(c => c.Codigo).ToList()); });
            // Detour points are recast as itinerary points, with CodigoEnlace holding the detour
            // code, so regular and detour points share one list.
            enlaceRotogramaDesvio.AsParallel().ForAll(d => { lock (enlaceRotograma) enlaceRotograma.Add(new LinhaEnlaceItinerario()
            {
                Codigo = d.Codigo,
                CodigoEnlace = d.CodigoDesvio,
                CodigoRotograma = d.CodigoRotograma,
                Distancia = d.Distancia,
                DistanciaPercentual = d.DistanciaPercentual,
                Latitude = d.Latitude,
                Longitude = d.Longitude,
                Sequencia = d.Sequencia
            }); });

            enlaceRotogramaDesvio = enlaceRotogramaDesvio.OrderBy(e => e.Sequencia).ToList();

            var rotogramas = _servicoConsulta.CarregarRotogramas(codigoLinha);

            Rotograma rotograma = null;
            // Null when the line has no rotograma with the code read from the alarm.
            if ((rotogramas != null) && (rotogramas.Count > 0))
                rotograma = rotogramas.FirstOrDefault(r => r.Codigo.Equals(codigoRotograma));

            // Returns early when no rotograma matched, or when it matched with Apagado "F" but no
            // points were found. A match with any other Apagado value and no points continues with
            // an empty point list.
            if (((enlaceRotograma.Count == 0) && (rotograma != null) && rotograma.Apagado.Equals("F")) || (rotograma == null) || (rotograma.Codigo != codigoRotograma))
            {
                // Clearing these navigation properties keeps them out of the JSON; the main path
                // clears them only after the history step, which still reads alarme.Empresa.
                alarme.Empresa = null;
                alarme.VeiculoPrincipal = null;
                alarme.LinhasTabelas = null;

                // Here the third info entry is sent as the raw string rather than parsed.
                return JsonConvert.SerializeObject(new
                {
                    AlarmeVeiculo = alarme,
                    Foi_encontrado_o_trajeto = true,
                    Historicos = false,
                    Itinerario_origem_destino = lines[2]
                }, Formatting.None, jsonSetting);
            }

            if (tipo != TiposAlarme.DetalheBaixaVelocidadePonto)
            {
                var logs = new List<HistoricoDE>();
                logs.AddRange(_servicoConsulta.CarregarHistoricoContextoFcv(alarme.CodigoVeiculo, dataDe, dataAte));
                if (logs != null && logs.Count > 0)
                {
                    // History is sorted by DataHora before splitting; BusItinerarioDistancia.Value
                    // throws if the company has no distance set.
                    var trechos = HelperDetalhes.IdentificarTrechosRotograma(alarme, logs.OrderBy(h => h.DataHora).ToList(), alarme.Empresa, enlaceRotograma, alarme.Empresa.BusItinerarioDistancia.Value, rotograma, tipo);
                    if (trechos != null && trechos.Count > 0)
                        trechos.ForEach(h => historicos.Add(HelperDetalhes.converterParaHistoricoModel(h)));
                }
            }
            else
            {
                //Código para trazer o histórico na parada do ônibus
                var historicosPontoParada = _servicoConsulta.CarregarHistoricoContextoFcv(alarme.CodigoVeiculo, alarme.DataHoraAlarme.Value.AddMinutes(ParametroConfiguracaoMinutosAntesDepoisRotogramaParada * (-1)), alarme.DataHoraAlarme.Value.AddMinutes(ParametroConfiguracaoMinutosAntesDepoisRotogramaParada)).ToList();
                if (historicosPontoParada != null && historicosPontoParada.Count > 0)
                {
                    // Takes the first record after the alarm time, and cuts the history at two
                    // minutes past that record. If no such record exists, the whole window is kept
                    // as a single history list.
                    var pontoparada = historicosPontoParada.OrderBy(p => p.DataHora).FirstOrDefault(p => p.DataHora > alarme.DataHoraAlarme);
                    if (pontoparada != null)
                        historicosPontoParada = historicosPontoParada.Where(h => h.DataHora <= pontoparada.DataHora.Value.AddMinutes(ParametroConfiguracaoMinutosAntesDepoisRotogramaParada)).ToList();

                    historicos.Add(HelperDetalhes.converterParaHistoricoModel(historicosPontoParada));
                }
                //Fim código para trazer o histórico na parada do ônibus
            }

            // True only for the two excess-speed types, unlike Detalhe_velocidade below, which
            // flags the low-speed-at-stop type.
            var detalheVelocidade = tipo == TiposAlarme.ExcessoVelocidadePonto || tipo == TiposAlarme.ExcessoVelocidadeTrecho;

            alarme.Empresa = null;
            alarme.VeiculoPrincipal = null;
            alarme.LinhasTabelas = null;

            // An empty or padded entry gives 0; a non-numeric entry makes int.Parse throw.
            var itineraioOrigemDestino = string.IsNullOrEmpty(lines[2]) ? 0 : int.Parse(lines[2]);
            // Only ExcessoVelocidadePonto uses the with-rain speed; every other type uses the
            // without-rain speed. rotograma cannot be null here because of the early return above.
            var velocidadeViaAssociada = (tipo == TiposAlarme.ExcessoVelocidadePonto) ? rotograma.VelocidadeComChuva : rotograma.VelocidadeSemChuva;

            // TerminalOcorrencia must be set, since its description is read directly; the points
            // are output sorted by Sequencia.
            var Resultado = new
            {
                AlarmeVeiculo = alarme,
                Foi_encontrado_o_trajeto = true,
                Trecho_da_viagem = enlaceRotograma.OrderBy(y => y.Sequencia),
                Detalhe_velocidade = (tipo == TiposAlarme.DetalheBaixaVelocidadePonto),
                Historicos = historicos,
                Rotograma = rotograma,
                ParadasRotograma = HelperDetalhes.MontaInformacoesAlarme(alarme, alarme.TerminalOcorrencia, itineraioOrigemDestino, velocidadeViaAssociada),
                Detalhe_velocidade_Detalhe = detalheVelocidade,
                Itinerario_origem_destino = itineraioOrigemDestino,
                Descricao_Terminal = alarme.TerminalOcorrencia.DescricaoTerminal,
                VelocidadeViaAssociada = velocidadeViaAssociada
            };

            return JsonConvert.SerializeObject(Resultado, Formatting.None, jsonSetting);
        }

    }
}
