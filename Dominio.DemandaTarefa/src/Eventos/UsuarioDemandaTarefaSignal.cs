/*
 * Represents one connected SignalR user who receives live demand and task updates, filtered by the
 * CodigoBairro values in the user's access levels. The constructor registers the object as a
 * listener on DemandaTarefaMQObserver, and UsuarioDesconectado removes it, so the registration
 * lasts as long as the connection. Each AoReceber method only hands its matching Validar method to
 * QueueTasks instead of doing the work inside the observer's dispatch loop. Each Validar method
 * checks the event's bairro against the access list, builds a PacoteEventosUsuario and sends it to
 * this user's connection id. Any exception is logged and not rethrown.
 */
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Especificacao.Eventos;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.SignalR;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Eventos
{
    public class UsuarioDemandaTarefaSignal : UsuarioSignalR, IDemandaTarefaListener
    {
        private readonly List<NivelAcessoBairro> _nivelAcessoBairros;
        private IDemandaTarefaConsultaServico _servico;
        private readonly int _codigoEmpresa;

        public UsuarioDemandaTarefaSignal(int codigoUsuario, List<NivelAcessoBairro> nivelAcessoBairros, ISignalRController signalController, string connectionId, IDemandaTarefaConsultaServico servico, int codigoEmpresa) : base(signalController, connectionId, codigoUsuario, null)
        {
            // Registration ties the listener to the connection: until UsuarioDesconectado runs,
            // the observer keeps passing events to this object.
            DemandaTarefaMQObserver.Instance().RegistrarListener(this);

            AutoMapper.Mapper.CreateMap<Demanda, DemandaEdicao>();

            _servico = servico;
            _nivelAcessoBairros = nivelAcessoBairros;
            _codigoEmpresa = codigoEmpresa;
        }

        public override void UsuarioDesconectado()
        {
            // Takes this object off the observer's list. It does not cancel work already handed to
            // QueueTasks.
            DemandaTarefaMQObserver.Instance().RemoverListener(this);
        }

        public void AoReceberApontamentosTarefa(TarefaApontamento apontamento)
        {
            // Only the check is queued, so this call does no service lookups or SignalR sends
            // itself.
            QueueTasks.Instance().Add(() =>
            {
                ValidarApontamentoTarefa(apontamento);
            });
        }

        private void ValidarApontamentoTarefa(TarefaApontamento apontamento)
        {
            try
            {
                // Events for a bairro outside the user's access levels are dropped. An empty
                // access list therefore drops every event.
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(apontamento.Tarefa.CodigoBairro)))
                {
                    // With photos, a gallery event is sent using only the first photo; an
                    // apontamento with three photos shows just the first photo's position, URL and
                    // date. Without photos, only a finished task triggers a refresh, and any other
                    // status sends nothing.
                    if (apontamento.FotoTarefas != null && apontamento.FotoTarefas.Any())
                    {
                        // Both lookups use the consulting service and the company code given at
                        // construction. They pass the key name "Codigo" with the apontamento's
                        // type code or subtype code to get the descriptions shown in the gallery.
                        var tipoServico = _servico.CarregarDescricaoTabelaVerticalEvento(_codigoEmpresa, Enumeradores.TabelasDemandaTarefa.TipoServico, "Codigo", apontamento.CodigoTipoServico);
                        var subTipoServico = _servico.CarregarDescricaoTabelaVerticalEvento(_codigoEmpresa, Enumeradores.TabelasDemandaTarefa.SubTipoServico, "Codigo", apontamento.CodigoSubTipoServico);

                        var demandaTarefaGaleriaEvento = new TarefaGaleria
                        {
                            CodigoApontamento = apontamento.Codigo,
                            CodigoTarefa = apontamento.CodigoTarefa,
                            CodigoFoto = apontamento.FotoTarefas.FirstOrDefault().Codigo,
                            Latitude = apontamento.FotoTarefas.FirstOrDefault().Latitude,
                            Longitude = apontamento.FotoTarefas.FirstOrDefault().Longitude,
                            Url = apontamento.FotoTarefas.FirstOrDefault().Url,
                            Data = apontamento.FotoTarefas.FirstOrDefault().Data,
                            Tipo = tipoServico,
                            SubTipo = subTipoServico,
                            ApontamentoTarefa = new ApontamentoEvento
                            {
                                Status = apontamento.NomeStatus
                            }
                        };

                        // Sent only to this user's connection id, not to other connected users.
                        _signalController.SendMessage(new PacoteEventosUsuario<TarefaGaleria>(TiposEventos.ApontamentoTarefa, demandaTarefaGaleriaEvento), ConnectionID);
                    }
                    else if (apontamento.Status == Contexto.DemandaTarefa.Tipos.StatusTarefa.Finalizada)
                    {
                        // The package carries only the task code, not the task data.
                        _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.AtualizarTarefa, apontamento.CodigoTarefa), ConnectionID);
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is caught so that a failure in one event does not escape to
                // QueueTasks. The user simply misses that update.
                Logger.Error(e);
            }
        }

        public void AoReceberAlteracaoTarefa(TarefaEvento tarefa)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarAlteracaoTarefa(tarefa);
            });
        }
        private void ValidarAlteracaoTarefa(TarefaEvento tarefa)
        {
            try
            {

                // An alteration sends AtualizarTarefa with only the task code, so it goes through
                // the same bairro filter as a new task.
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(tarefa.CodigoBairro)))
                {
                    _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.AtualizarTarefa, tarefa.CodigoTarefa), ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoReceberNovaTarefa(TarefaEvento tarefa)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarNovaTarefa(tarefa);
            });
        }

        private void ValidarNovaTarefa(TarefaEvento tarefa)
        {
            try
            {
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(tarefa.CodigoBairro)))
                {
                    _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.NovaTarefa, tarefa.CodigoTarefa), ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoReceberExclusaoTarefa(TarefaEvento tarefa)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarExclusaoTarefa(tarefa);
            });
        }

        private void ValidarExclusaoTarefa(TarefaEvento tarefa)
        {
            try
            {
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(tarefa.CodigoBairro)))
                {
                    // A deletion carries only the task code, under the ExcluirTarefa event type.
                    _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.ExcluirTarefa, tarefa.CodigoTarefa), ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoReceberApontamentosDemanda(DemandaApontamento apontamento)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarApontamentoDemanda(apontamento);
            });
        }

        private void ValidarApontamentoDemanda(DemandaApontamento apontamento)
        {
            try
            {
                // A demand apontamento without its Demanda is ignored, because the bairro check
                // needs Demanda.CodigoBairro.
                if (apontamento.Demanda != null)
                {
                    if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(apontamento.Demanda.CodigoBairro)))
                    {
                        // A gallery update goes out first when there are photos, and
                        // AtualizarDemanda follows in both cases. This differs from tasks, where
                        // an apontamento without photos only counts once the task is finished.
                        if (apontamento.FotoDemandas != null && apontamento.FotoDemandas.Count() > 0)
                        {
                            var tipoServico = _servico.CarregarDescricaoTabelaVerticalEvento(_codigoEmpresa, Enumeradores.TabelasDemandaTarefa.TipoServico, "Codigo", apontamento.CodigoTipoServico);
                            var subTipoServico = _servico.CarregarDescricaoTabelaVerticalEvento(_codigoEmpresa, Enumeradores.TabelasDemandaTarefa.SubTipoServico, "Codigo", apontamento.CodigoSubTipoServico);

                            // Only the first photo is used. HoraFoto uses the 24-hour "HH", so a
                            // photo taken at 9:07 PM gives "21:07". The "/" in the DataFoto
                            // pattern is replaced by the current culture's date separator.
                            var demandaGaleriaEvento = new DemandaGaleria()
                            {
                                CodigoDemanda = apontamento.CodigoDemanda,
                                Codigo = apontamento.FotoDemandas.FirstOrDefault().Codigo,
                                CodigoApontamentoDemanda = apontamento.Codigo,
                                Data = apontamento.FotoDemandas.FirstOrDefault().Data,
                                Latitude = apontamento.FotoDemandas.FirstOrDefault().Latitude,
                                Longitude = apontamento.FotoDemandas.FirstOrDefault().Longitude,
                                Url = apontamento.FotoDemandas.FirstOrDefault().Url,
                                DataFoto = apontamento.FotoDemandas.FirstOrDefault().Data.ToString("dd/MM/yyyy"),
                                HoraFoto = apontamento.FotoDemandas.FirstOrDefault().Data.ToString("HH:mm"),
                                Endereco = apontamento.FotoDemandas.FirstOrDefault().Endereco,
                                Tipo = tipoServico,
                                SubTipo = subTipoServico,
                                ApontamentoDemanda = new ApontamentoEvento
                                {
                                    Status = apontamento.NomeStatus
                                }
                            };

                            _signalController.SendMessage(new PacoteEventosUsuario<DemandaGaleria>(TiposEventos.AtualizarGaleria, demandaGaleriaEvento), ConnectionID);
                        }

                        // Sent even when there are no photos, so the client refreshes the demand
                        // after every apontamento that passes the bairro check.
                        _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.AtualizarDemanda, apontamento.CodigoDemanda), ConnectionID);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoReceberNovasDemanda(DemandaEvento demanda)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarNovasDemandas(demanda);
            });
        }

        private void ValidarNovasDemandas(DemandaEvento demanda)
        {
            try
            {
                // A new demand reaches the user only as its code under NovaDemanda, after the same
                // bairro filter.
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(demanda.CodigoBairro)))
                {
                    _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.NovaDemanda, demanda.CodigoDemanda), ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoReceberAlteracaoDemanda(DemandaEvento demanda)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarAlteracaoDemanda(demanda);
            });
        }

        private void ValidarAlteracaoDemanda(DemandaEvento demanda)
        {
            try
            {
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(demanda.CodigoBairro)))
                {
                    _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.AtualizarDemanda, demanda.CodigoDemanda), ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public void AoReceberExclusaoDemanda(DemandaEvento demanda)
        {
            QueueTasks.Instance().Add(() =>
            {
                ValidarExclusaoDemanda(demanda);
            });
        }

        private void ValidarExclusaoDemanda(DemandaEvento demanda)
        {
            try
            {
                // A deleted demand is reported as its code under ExcluirDemanda, after the same
                // bairro filter.
                if (_nivelAcessoBairros.Exists(r => r.CodigoBairro.Equals(demanda.CodigoBairro)))
                {
                    _signalController.SendMessage(new PacoteEventosUsuario<int>(TiposEventos.ExcluirDemanda, demanda.CodigoDemanda), ConnectionID);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
