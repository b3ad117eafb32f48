/*
 * Builds the JSON payload for the details view of a convoy alarm, comparing the alarm's own
 * vehicle with a second vehicle whose code comes from the alarm's dynamic data. It derives a time
 * window, then loads and pairs the histories of both vehicles. For each vehicle it takes the
 * departure terminal and the following terminal, finds the matching link, rates punctuality
 * through HelperDetalhes, and formats an HTML snippet plus a deviation percentage. Entity
 * references are then cleared off the alarm, and everything is serialized with reference loops
 * ignored.
 */
using Area.Operacao.Helpers.Detalhes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Area.Operacao.Controllers
{
    [Authorize]
    [HandleError]
    public partial class DetalhesController : Controller
    {
        /// <summary>
        /// Returns a JSON string. The alarm must carry DataHoraAlarme, RegraOrigem and Empresa,
        /// and, when TerminalOcorrencia is set, at least three dynamic data items, because each is
        /// read through .Value or by index without checks.
        /// </summary>
        private string BuscarAlarmeComboio(Contexto.Operacao.Entidades.VeiculoAlarme alarme, int codigoLinha, int codigoFcv)
        {
            // The logged-in user's company feeds every ConfiguracaoEnlace built below; the as cast
            // yields null if the user object is of another type.
            var usuarioMembership = System.Web.Security.Membership.GetUser() as InfraEstrutura.Acesso.UsuarioMembership;

            // Holds the alarm terminal and the next one by code; indexes 0 and 1 are read
            // unconditionally later, so the method depends on TerminalOcorrencia being set.
            List<Contexto.Operacao.Entidades.LinhaTerminal> terminais = new List<Contexto.Operacao.Entidades.LinhaTerminal>();
            // The same departure and arrival pair for the convoy side, built from the terminal
            // code in the dynamic data.
            List<Contexto.Operacao.Entidades.LinhaTerminal> terminaisComboio = new List<Contexto.Operacao.Entidades.LinhaTerminal>();

            // The window defaults to 15 minutes either side of the alarm time unless the company
            // configures another span; for example, an alarm at 10:00 gives 09:45 to 10:15.
            var tempoTelaDetalhes = alarme.Empresa.SinoticoDetalhesTempo ?? TimeSpan.FromMinutes(15);
            var inicio = alarme.DataHoraAlarme.Value.Add(-tempoTelaDetalhes);
            var fim = alarme.DataHoraAlarme.Value.Add(tempoTelaDetalhes);

            // Ordering by Codigo fixes the positions: item 0 is read as a vehicle code and item 2
            // as a terminal code.
            var dados = alarme.VeiculosAlarmesInfDin.OrderBy(t => t.Codigo).Select(t => t.Informacao).ToArray();

            // RegraOrigem's number is turned into a string and parsed as TiposAlarme; Enum.Parse
            // accepts the digits, so the enum value with that number is used.
            var deveBuscarEnlace = HelperDetalhes.DeveBuscarEnlace((Dominio.Comum.Enumeradores.TiposAlarme)Enum.Parse(typeof(Dominio.Comum.Enumeradores.TiposAlarme), alarme.RegraOrigem.Value.ToString()));

            int trem = Convert.ToInt32(dados[0]); // trem
            // Only its Identificador is used, as CodigoVeiculoNome in the output.
            var veiculo = _servicoConsulta.CarregarVeiculoPorCodigoComEmpresa(trem); // veiculo
            if (alarme.TerminalOcorrencia != null)
            {
                terminais.Add(alarme.TerminalOcorrencia);
                // The arrival terminal is taken as the record whose code is one above the
                // occurrence terminal's.
                var lt = _servicoConsulta.CarregarLinhaTerminalPorCodigo(alarme.CodigoRegistroTerminalOcorrenc.Value + 1);
                terminais.Add(lt);

                int terminalComboio = Convert.ToInt32(dados[2]);
                terminaisComboio.Add(_servicoConsulta.CarregarLinhaTerminalPorCodigo(terminalComboio));
                terminaisComboio.Add(_servicoConsulta.CarregarLinhaTerminalPorCodigo(terminalComboio + 1));
            }

            // Actual departure and arrival times, when recorded, replace the default window so
            // both histories cover the real trip.
            if (terminais[0].SaidaRealizada.HasValue)
                inicio = terminais[0].SaidaRealizada.Value;

            if (terminais[1].ChegadaRealizada.HasValue)
                fim = terminais[1].ChegadaRealizada.Value;

            List<object> historico = new List<object>();

            // Both histories use the same window so the helper can line them up;
            // alarme.CodigoVeiculo is the alarm vehicle and trem is the other one.
            var historicoComboio = _servicoConsulta.CarregarHistoricoContextoFcv(alarme.CodigoVeiculo, inicio, fim).ToList();
            var historicoTrem = _servicoConsulta.CarregarHistoricoContextoFcv(trem, inicio, fim).ToList();

            // If either history is empty, no pairing is done and Historico is serialized as an
            // empty list.
            if (historicoComboio.Count > 0 && historicoTrem.Count > 0)
            {
                var comboio = HelperDetalhes.ProcessarHistoricoComboio(true, alarme.Empresa, alarme, historicoComboio, historicoTrem);
                // PreencherLista appends each paired entry, main and convoy side together, into
                // historico.
                comboio.Historico.ForEach(c => PreencherLista(historico, c.HistoricoPrincipal, c.HistoricoComboio));
            }

            // primeiro ponto do comboio
            Contexto.Operacao.Entidades.LinhaEnlace enlace = null;
            Dominio.Operacao.ObjetoValor.ConfiguracaoEnlace configuracao = null;
            dynamic situacao = null;

            // The placeholders are the formatted time difference, an optional class attribute that
            // marks the status bold and red, and the status text.
            var textoConteudoUm = "{0} - <span{1}>{2}</span>";
            // Selects links of the line that start at the terminal's group entity and have a
            // validity start, ordered by code; the first of these is used.
            var listaEnlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha)
                                               .Where(e => e.CodigoGrupoEntidadeIni.Equals(terminais[0].CodigoGrupoEntidade) && e.CodigoLinha.Value.Equals(codigoLinha) && e.VigenciaDe.HasValue)
                                               .OrderBy(e => e.Codigo)
                                               .ToList();

            enlace = listaEnlaces.FirstOrDefault(e => e.CodigoGrupoEntidadeIni.Equals(terminais[0].CodigoGrupoEntidade));

            configuracao = null;
            // Without a matching link, configuracao stays null and is still passed to Situacao.
            if (enlace != null)
                configuracao = new Dominio.Operacao.ObjetoValor.ConfiguracaoEnlace(enlace, terminais[0], usuarioMembership.Empresa);

            // Status is judged on the actual departure, falling back to the planned one.
            situacao = HelperDetalhes.Situacao(configuracao, terminais[0].SaidaRealizada ?? terminais[0].SaidaPrevista, true);

            // Here SaidaRealizada is passed as is, possibly null, while the other three snippets
            // substitute the planned time.
            string conteudo_01 = string.Format(
                                    textoConteudoUm,
                                    HelperDetalhes.ProcessaFormatoPadraoDiffHoras(terminais[0].SaidaPrevista, terminais[0].SaidaRealizada, false),
                                    situacao.SituacaoForaPadrao ? " class='negrito vermelho'" : "",
                                    situacao.Situacao);

            // segundo ponto de referencia do comboio
            listaEnlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha)
                                               .Where(e => e.CodigoGrupoEntidadeIni.Equals(terminais[1].CodigoGrupoEntidade) && e.CodigoLinha.Value.Equals(codigoLinha) && e.VigenciaDe.HasValue)
                                               .OrderBy(e => e.Codigo)
                                               .ToList();

            enlace = listaEnlaces.Where(e => e.CodigoGrupoEntidadeIni.Equals(terminais[1].CodigoGrupoEntidade)).FirstOrDefault();

            configuracao = null;
            if (enlace != null)
                configuracao = new Dominio.Operacao.ObjetoValor.ConfiguracaoEnlace(enlace, terminais[1], usuarioMembership.Empresa);

            situacao = HelperDetalhes.Situacao(configuracao, terminais[1].ChegadaRealizada ?? terminais[1].ChegadaPrevista, true);

            string conteudo_02 = string.Format(
                                    textoConteudoUm,
                                    HelperDetalhes.ProcessaFormatoPadraoDiffHoras(terminais[1].ChegadaPrevista,
                                                terminais[1].ChegadaRealizada ?? terminais[1].ChegadaPrevista, false),
                                    situacao.SituacaoForaPadrao ? " class='negrito vermelho'" : "",
                                    situacao.Situacao);

            // The planned trip duration, from planned departure to planned arrival, is the base
            // for both percentages.
            var tempoPlanejadoOrigemDestino = terminais[1].ChegadaPrevista - terminais[0].SaidaPrevista;
            var diffSaida = (terminais[0].SaidaRealizada ?? terminais[0].SaidaPrevista) - terminais[0].SaidaPrevista;

            var valorPercentual = 0.0;
            // Deviation as a share of the planned trip: a planned 60 minutes and a departure 7
            // minutes late give 11.666…, which rounds to 11.67. A zero planned duration makes this
            // double division produce infinity or NaN instead of throwing.
            valorPercentual = (diffSaida.Ticks * 100d) / tempoPlanejadoOrigemDestino.Ticks;
            // Only the magnitude is kept, so early and late deviations read the same.
            if (valorPercentual < 0)
                valorPercentual *= -1;

            // The rounded value is turned into text before formatting, so its decimal separator
            // follows the current culture.
            var conteudoPercentualSaida = string.Format("{0:0.00}%", Math.Round(valorPercentual, 2).ToString());

            // When no actual arrival exists, the difference is zero, which gives 0%.
            var diffChegada = (terminais[1].ChegadaRealizada ?? terminais[1].ChegadaPrevista) - terminais[1].ChegadaPrevista;

            valorPercentual = (diffChegada.Ticks * 100d) / tempoPlanejadoOrigemDestino.Ticks;
            if (valorPercentual < 0)
                valorPercentual *= -1;

            var conteudoPercentualChegada = string.Format("{0:0.00}%", Math.Round(valorPercentual, 2).ToString());

            // primeiro ponto do comboio
            listaEnlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha)
                                               .Where(e => e.CodigoGrupoEntidadeIni.Equals(terminaisComboio[0].CodigoGrupoEntidade) && e.CodigoLinha.Value.Equals(codigoLinha) && e.VigenciaDe.HasValue)
                                               .OrderBy(e => e.Codigo)
                                               .ToList();

            enlace = listaEnlaces.Where(e => e.CodigoGrupoEntidadeIni.Equals(terminaisComboio[0].CodigoGrupoEntidade)).FirstOrDefault();

            configuracao = null;
            if (enlace != null)
                configuracao = new Dominio.Operacao.ObjetoValor.ConfiguracaoEnlace(enlace, terminaisComboio[0], usuarioMembership.Empresa);

            situacao = HelperDetalhes.Situacao(configuracao, terminaisComboio[0].SaidaRealizada ?? terminaisComboio[0].SaidaPrevista, true);

            // The same steps as for the alarm vehicle, now applied to the convoy's departure
            // terminal.
            string conteudoComboio_01 = string.Format(
                                    textoConteudoUm,
                                    HelperDetalhes.ProcessaFormatoPadraoDiffHoras(terminaisComboio[0].SaidaPrevista, terminaisComboio[0].SaidaRealizada ?? terminaisComboio[0].SaidaPrevista, false),
                                    situacao.SituacaoForaPadrao ? " class='negrito vermelho'" : "",
                                    situacao.Situacao);

            // segundo ponto de referencia do comboio
            listaEnlaces = _servicoConsulta.CarregarEnlacesPorCodigoLinhaFcv(codigoLinha)
                                               .Where(e => e.CodigoGrupoEntidadeIni.Equals(terminaisComboio[1].CodigoGrupoEntidade) && e.CodigoLinha.Value.Equals(codigoLinha) && e.VigenciaDe.HasValue)
                                               .OrderBy(e => e.Codigo)
                                               .ToList();

            // This list stays in listaEnlaces and is what gets serialized as Lista, so Lista holds
            // the links of the convoy's arrival terminal.
            enlace = listaEnlaces.Where(e => e.CodigoGrupoEntidadeIni.Equals(terminaisComboio[1].CodigoGrupoEntidade)).FirstOrDefault();

            configuracao = null;
            if (enlace != null)
                configuracao = new Dominio.Operacao.ObjetoValor.ConfiguracaoEnlace(enlace, terminaisComboio[1], usuarioMembership.Empresa);

            situacao = HelperDetalhes.Situacao(configuracao, terminaisComboio[1].ChegadaRealizada ?? terminaisComboio[1].ChegadaPrevista, true);

            string conteudoComboio_02 = string.Format(
                                    textoConteudoUm,
                                    HelperDetalhes.ProcessaFormatoPadraoDiffHoras(terminaisComboio[1].ChegadaPrevista,
                                                terminaisComboio[1].ChegadaRealizada ?? terminaisComboio[1].ChegadaPrevista, false),
                                    situacao.SituacaoForaPadrao ? " class='negrito vermelho'" : "",
                                    situacao.Situacao);

            // Percentages for the convoy side use its own planned duration, from its departure
            // terminal to its next terminal.
            tempoPlanejadoOrigemDestino = terminaisComboio[1].ChegadaPrevista - terminaisComboio[0].SaidaPrevista;
            diffSaida = (terminaisComboio[0].SaidaRealizada ?? terminaisComboio[0].SaidaPrevista) - terminaisComboio[0].SaidaPrevista;

            valorPercentual = (diffSaida.Ticks * 100d) / tempoPlanejadoOrigemDestino.Ticks;
            if (valorPercentual < 0)
                valorPercentual *= -1;

            var conteudoComboio_PercentualSaida = string.Format("{0:0.00}%", Math.Round(valorPercentual, 2).ToString());

            diffChegada = (terminaisComboio[1].ChegadaRealizada ?? terminaisComboio[1].ChegadaPrevista) - terminaisComboio[1].ChegadaPrevista;

            valorPercentual = (diffChegada.Ticks * 100d) / tempoPlanejadoOrigemDestino.Ticks;
            if (valorPercentual < 0)
                valorPercentual *= -1;

            var conteudoComboio_PercentualChegada = string.Format("{0:0.00}%", Math.Round(valorPercentual, 2).ToString());

            // Cleared so serialization skips the company and table graphs; this mutates the
            // passed-in alarme, so it must stay after every use of alarme.Empresa above
            // (tempoTelaDetalhes and ProcessarHistoricoComboio). VeiculoPrincipal is cleared
            // only when it is loaded.
            alarme.Empresa = null;
            alarme.LinhasTabelas = null;
            if (alarme.VeiculoPrincipal != null)
                alarme.VeiculoPrincipal.Empresa = null;

            // Property names, including the lower-case ones, become the JSON keys as written;
            // dataHoraOcorrencia is text in day/month/year 24-hour form, or empty when the alarm
            // has no time.
            var parameters = new
            {
                Alarme = alarme,
                RegistraTerminal = true,
                CodigoVeiculoNomePrincipal = alarme.VeiculoPrincipal != null ? alarme.VeiculoPrincipal.Identificador : string.Empty,
                CodigoVeiculoNome = veiculo.Identificador,
                Comboio = new
                {
                    Saida = conteudo_01,
                    PercentualSaida = conteudoPercentualSaida,
                    Chegada = conteudo_02,
                    PercentualChegada = conteudoPercentualChegada,
                    SaidaComboio = conteudoComboio_01,
                    PercentualSaidaComboio = conteudoComboio_PercentualSaida,
                    ChegadaComboio = conteudoComboio_02,
                    PercentualChegadaComboio = conteudoComboio_PercentualChegada
                },
                Historico = historico,
                Lista = listaEnlaces,
                deveBuscarEnlace = deveBuscarEnlace,
                terminais = terminais,
                dataHoraOcorrencia = alarme.DataHoraAlarme != null ? String.Format("{0:dd/MM/yyyy HH:mm:ss}", alarme.DataHoraAlarme.Value) : string.Empty
            };

            // Ignoring reference loops lets the entity graph serialize despite back-references,
            // and Formatting.None keeps the output on one line.
            return JsonConvert.SerializeObject(parameters, Formatting.None, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }
    }
}
