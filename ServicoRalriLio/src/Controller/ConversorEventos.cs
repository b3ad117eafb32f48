/*
 * Turns one batch of bus web-service updates into a domain ContainerEventos by mapping its alarms,
 * line-table rows and position history onto domain update objects. ConverterEventos is the only
 * public entry point. It calls one private iterator per kind of data, and each iterator yields one
 * output object per input element. Every result is materialised with ToList, so all conversion
 * happens inside the call rather than later. Each item's field copying sits in its own try/catch
 * that logs through Logger.Error and still yields the partly filled object, so one bad field
 * neither drops that item nor stops the batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServicoRalriLio.Model;
using ServicoRalriLio.Connector;
using RemObjects.SDK;
using InfraEstrutura;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using ServicoRalriLio.BusReference;

namespace ServicoRalriLio.Controller
{
 public class ConversorEventos
    {

 /// <summary>
 /// A null batch gives back a container holding only default values. For a non-null batch, the
 /// alarm, row and history arrays must not be null: a foreach over a null array throws when ToList
 /// enumerates it, and these calls are outside any try.
 /// </summary>
 public Dominio.Operacao.ObjetoValor.Eventos.ContainerEventos ConverterEventos(ServicoRalriLio.acumulaAtualizacoes eventosBus)
 {

     Dominio.Operacao.ObjetoValor.Eventos.ContainerEventos eventosSaida = new Dominio.Operacao.ObjetoValor.Eventos.ContainerEventos();
     
     if (eventosBus != null)
     {
         // The deletion/addition flag is copied as it is; it is not derived from the converted
         // lists.
         eventosSaida.AlterouVetorBus = eventosBus.linhasTabelas_Del_Add;
         // ToList forces each lazy iterator to run here, so any exception caught inside an
         // iterator is logged during this call.
         eventosSaida.Alarmes = this.ConverterAtualizacoesAlarmes(eventosBus.listaAlarmesBus).ToList();
         eventosSaida.FCVs = this.ConverterAtualizacoesLinhas(eventosBus.listaLinhasTabelas).ToList();
         eventosSaida.Posicoes = this.ConverterAtualizacoesHistoricos(eventosBus.listaHistorico).ToList();
     }
     return eventosSaida;
 }
        #region WS BUS -> FCV

        /// <summary>
        /// Yields one FcvAtualizacao per bus row, in input order. When an assignment throws, the
        /// fields after it keep their defaults.
        /// </summary>
        private IEnumerable<Dominio.Operacao.ObjetoValor.Eventos.FcvAtualizacao> ConverterAtualizacoesLinhas(linhaTabelaAtualizacao[] linhasBus)
        {

            foreach (linhaTabelaAtualizacao linha in linhasBus)
            {
                Dominio.Operacao.ObjetoValor.Eventos.FcvAtualizacao linhaSaida = new Dominio.Operacao.ObjetoValor.Eventos.FcvAtualizacao();

                try
                {
                    linhaSaida.Codigo = linha.codigo;
                    linhaSaida.CodigoLinha = linha.codigoLinha;
                    // ConverterVeiculos always yields exactly one record, so this list has one
                    // element built from the row's own vehicle fields.
                    linhaSaida.LinhasTabelasVeiculos = ConverterVeiculos(linha).ToList();
                    linhaSaida.DataExecucao = linha.dataExecucao;
                    linhaSaida.Ativacao = linha.dataHoraAtivacao;
                    linhaSaida.DataHoraFimRealizado = linha.dataHoraFimRealizado;
                    linhaSaida.DataHoraInicio = linha.dataHoraInicio;
                    linhaSaida.DataInsercao = linha.DataHoraInsercao;
                    linhaSaida.DescricaoLinha = linha.descricaoLinha;
                    linhaSaida.IdentificadorJornada = linha.identificadorJornada;
                    linhaSaida.IdentificadorLinha = linha.identificadorLinha;
                    linhaSaida.IdentificadorTabela = linha.identificadorTabela;
                    // A null linhasTerminaisAtualizacao makes ToList throw at this point, and the
                    // catch below handles it. Every field from Guid onward is then left unset,
                    // including LinhaAtiva.
                    linhaSaida.TerminaisTR = ConverterEnlaces(linha.linhasTerminaisAtualizacao).ToList();
                    // Stored as a string rather than the bus's own type.
                    linhaSaida.Guid = linha.LinhaTabelaGuid.ToString();
                    linhaSaida.TipoVeiculo = linha.tipoVeiculo;
                    linhaSaida.Viagens = (float)linha.viagens;
                    linhaSaida.ViagensPrevistas = linha.viagensPrevistaReal;
                    linhaSaida.ViagensRealizadas = linha.viagensRealizada;
                    linhaSaida.PainelInfoDentroTerminal = linha.PainelInfoDentroTerminal;
                    linhaSaida.CodigoTerminalDentro = linha.PainelInfoDentroTerminalCodigo;
                    linhaSaida.CodigoEnlaceVigente = linha.codigoTerminalVigente;
                    linhaSaida.CodigoProximoTerminal = linha.codigoTerminalProximo;
                    // Each successfully converted row starts with an empty PosicaoOP and is marked
                    // active, whatever the bus row says.
                    linhaSaida.PosicaoAtual = new PosicaoOP();
                    linhaSaida.LinhaAtiva = true;
                }
                catch (Exception ex)
                {

                    Logger.Error(ex);
                }
                // The yield sits outside the try, so a row that failed part-way is still emitted.
                yield return linhaSaida;
            }
        }

/// <summary>
/// Maps each bus terminal entry to a LinhaTerminalOP. Flag fields go through ToBString, while
/// codes, descriptions and planned or realised times are copied unchanged.
/// </summary>
private IEnumerable<Dominio.Operacao.ObjetoValor.LinhaTerminalOP> ConverterEnlaces(linhasTerminaisAtualizacao[] linhasTerminais)
{
    foreach (linhasTerminaisAtualizacao terminalBus in linhasTerminais)
    {

        LinhaTerminalOP terminal = new LinhaTerminalOP();
        
        try
        {
            terminal.ChegadaAdiantada = terminalBus.chegadaAdiantada.ToBString();
            terminal.ChegadaAnulada = terminalBus.ChegadaAnulada.ToBString();
            terminal.ChegadaAtrasada = terminalBus.chegadaAtrasada.ToBString();
            terminal.ChegadaQuebraPlanejamento = terminalBus.ChegadaQuebraPlanejamento.ToBString();
            terminal.ChegadaSuprimida = terminalBus.ChegadaSuprimida.ToBString();
            terminal.Codigo = terminalBus.codigo;
            terminal.CodigoGrupoEntidade = terminalBus.codigoGrupoEntidade;
            terminal.CodigoLinhasTabelas = terminalBus.codigoLinhasTabelas;
            terminal.DescricaoTerminal = terminalBus.descricaoTerminal;
            terminal.ExcluidoOperador = terminalBus.excluidoOperador.ToBString();
            terminal.ChegadaPrevista = terminalBus.horaPrevistaChegada;
            terminal.SaidaPrevista = terminalBus.horaPrevistaSaida;
            terminal.ChegadaRealizada = terminalBus.horaRealizadaChegada;
            terminal.SaidaRealizada = terminalBus.horaRealizadaSaida;
            terminal.IdentificadorItinerario = terminalBus.identificadorItinerario;
            terminal.IdentificadorTerminal = terminalBus.identificadorTerminal;
            terminal.SaidaAdiantada = terminalBus.saidaAdiantada.ToBString();
            terminal.SaidaAnulada = terminalBus.SaidaAnulada.ToBString();
            terminal.SaidaAtrasada = terminalBus.saidaAtrasada.ToBString();
            terminal.SaidaQuebraPlanejamento = terminalBus.SaidaQuebraPlanejamento.ToBString();
            terminal.SaidaSuprimida = terminalBus.SaidaSuprimida.ToBString();

        }
        catch (Exception ex)
        {
            Logger.Error(ex);
      
        }
        // Yielded even when the catch fired, so the output has the same count and order as the
        // input array.
        yield return terminal;
    }
}

private IEnumerable<LinhaTabelaVeiculo> ConverterVeiculos(linhaTabelaAtualizacao linha)
{
    Contexto.Operacao.Entidades.LinhaTabelaVeiculo linhaTabelaVeiculo = new LinhaTabelaVeiculo();

    try
    {
        linhaTabelaVeiculo.CodigoLinhaTabela = linha.codigo;
        linhaTabelaVeiculo.CodigoVeiculo = linha.codigoVeiculo;
        linhaTabelaVeiculo.IdentificadorVeiculo = linha.identificadorVeiculo;
    }
    catch (Exception e)
    {
        Logger.Error(e);
    }

    yield return linhaTabelaVeiculo;
}

/// <summary>
/// Yields one PosicaoAtualizacao per history entry. The bus row code becomes CodigoFCV, which links
/// a position to the converted row.
/// </summary>
private IEnumerable<Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao> ConverterAtualizacoesHistoricos(linhasHistoricoAtualizacao[] historicosBus)
{
    foreach (linhasHistoricoAtualizacao historico in historicosBus)
    {
        Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao posicao = new Dominio.Operacao.ObjetoValor.Eventos.PosicaoAtualizacao();
  

        try
        {
            posicao.CodigoFCV = historico.codigoLinhaTabela;
            posicao.CodigoPontoOnibus = historico.codigoPontoOnibus;
            posicao.CodigoRegistroTerminal = historico.codigoRegistroTerminal;
            posicao.DataHora = historico.dataHora;
            posicao.PrevisaoChegada = historico.DataHoraPrevisaoChegada;
            posicao.DistanciaPercentualBus = historico.distanciaPercentual;
            posicao.InconformidadeChegada = historico.InconformidadePrevisaoChegada;
            // Coordinates pass through ToLatLng, whereas alarm coordinates are copied unchanged.
            posicao.Latitude = historico.latitude.ToLatLng();
            posicao.Longitude = historico.longitude.ToLatLng();
            
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }

        yield return posicao;
    }
    
}

/// <summary>
/// Yields one AlarmeAtualizacao per bus alarm, including its extra information records.
/// </summary>
private IEnumerable<Dominio.Operacao.ObjetoValor.Eventos.AlarmeAtualizacao>  ConverterAtualizacoesAlarmes(avisoNovosAlarmesBus[] alarmesBus)
     {
         foreach (avisoNovosAlarmesBus  alarmeBus in alarmesBus)
         {
             Dominio.Operacao.ObjetoValor.Eventos.AlarmeAtualizacao alarme = new Dominio.Operacao.ObjetoValor.Eventos.AlarmeAtualizacao();
             try
             {
             
                 alarme.Codigo = alarmeBus.CodigoAlarmeVeiculo;
                 alarme.CodigoAlarmeEvento= alarmeBus.CodigoAlarmeEvento;
                 alarme.CodigoDispositivo = alarmeBus.CodigoDispositivo;
                 alarme.CodigoEmpresa = alarmeBus.CodigoEmpresa;
                 alarme.CodigoInconformPacMan = alarmeBus.CodigoInconformPacMan;
                 alarme.CodigoJustificativaInvalidacao=alarmeBus.CodigoJustificativaInvalidacao;
                 alarme.CodigoLinha = alarmeBus.CodigoLinha;
                 alarme.CodigoOS = alarmeBus.CodigoOS;
                 alarme.CodigoRegistroTerminal = alarmeBus.CodigoRegistroTerminal;
                 alarme.CodigoRegistroTerminalOcorrenc=alarmeBus.CodigoRegistroTerminalOcorrencia;
                 alarme.CodigoSetorCumprimento=alarmeBus.CodigoSetorCumprimento;
                 alarme.CodigoVeiculo  = alarmeBus.CodigoVeiculo ;
                 alarme.DataHoraAlarme  = alarmeBus.DataHora;
                 alarme.Latitude = alarmeBus.Latitude ;
                 alarme.Longitude=alarmeBus.Longitude;
                 alarme.NivelAcesso= alarmeBus.NivelAcesso;
                 alarme.Observacao =alarmeBus.Observacao ;
                 alarme.RegraOrigem = alarmeBus.RegraOrigem ;
                 alarme.Status  = alarmeBus.Status ;
                 alarme.TipoAtraso  = alarmeBus.TipoAtraso ;
                 alarme.Velocidade = alarmeBus.Velocidade ;
                 // The alarm itself is passed in so each child can refer back to it. ToList runs
                 // the child iterator right away, so the children get the Codigo set above. If
                 // that iterator were left lazy, they would read it only when enumerated later.
                 alarme.VeiculosAlarmesInfDin = ConverterAdicionais(alarme, alarmeBus.Adicionais).ToList();

             }
             catch (Exception ex)
             {
                 Logger.Error(ex);
             }

             yield return alarme;
         }
     }

/// <summary>
/// Builds one VeiculoAlarmeInfDin per information string, each tied to the given alarm by code and
/// by reference.
/// </summary>
private IEnumerable<Contexto.Operacao.Entidades.VeiculoAlarmeInfDin> ConverterAdicionais(Dominio.Operacao.ObjetoValor.Eventos.AlarmeAtualizacao alarme, string[] informacoes)
{
    if (informacoes == null)
    {
        // When the alarm carries no extra details, the list is empty.
        yield break;
    }

    // Null or duplicate strings are not filtered out; each one becomes its own record.
    foreach (string informacao in informacoes)
    {
        Contexto.Operacao.Entidades.VeiculoAlarmeInfDin veiculosAlarmeInfDin = new VeiculoAlarmeInfDin();

        try
        {
            veiculosAlarmeInfDin.CodigoVeiculosAlarmes = alarme.Codigo;
            veiculosAlarmeInfDin.Informacao = informacao;
            // The child refers to the same AlarmeAtualizacao instance, so later changes to the
            // alarm are visible through every child.
            veiculosAlarmeInfDin.VeiculosAlarmes = alarme; 
           
            
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }

        yield return veiculosAlarmeInfDin;
    }
}
        #endregion
    }
}
