/*
 * Rebuilds the per-day timetable of a route: each day in the command's list has its old rows
 * removed and gets one new row per trecho. The command's flag chooses either the temporary or the
 * permanent trecho and timetable entities. Reflection loads each trecho by code and reads its
 * Distancia, so both branches run the same timing arithmetic. A day's time starts at the item's
 * Hora and grows, trecho by trecho, by the previous trecho's distance divided by the average
 * speed. Any exception is logged and returned as a failure response.
 */
using System;
using Dominio.EditorRotas.ObjetoValor;
using Contexto.EditorRotas.Entidades;
using Contexto.EditorRotas.DB;
using System.Linq;
using System.Transactions;
using InfraEstrutura.Geral;
using InfraEstrutura.Utils;
using Dominio.EditorRotas.Enumeradores;
using InfraEstrutura;
using Dominio.EditorRotas.Especificacao;
using System.Reflection;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarSetorRotaHorarioManipulacaoComando : ManipuladorComandoGenerico<SalvarSetorRotaHorarioComando, ContextoEditorRotas>
    {
        //Nos construtores são injetados contexto, provedores, gerenciadores e serviços de domínio
        public SalvarSetorRotaHorarioManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable) { }

        public override IRespostaComando ExecutarComando(SalvarSetorRotaHorarioComando comando)
        {
            try                    
            {
                // rota keeps the trecho loaded on the previous pass and tempoDivert counts the
                // passes, so the first trecho of each day gets the item's starting Hora unchanged.
                object rota = null;
                int tempoDivert = 0;
                int cont = 0;

				// The generic CarregarPorCodigo and the Distancia property come from the same
				// type, so the object returned by the invoked method can be read through
				// propriedadeDistancia.
				var tipoTrecho = comando.rotaTemp ? typeof(SetorRotaTrechoTemp) : typeof(SetorRotaTrecho);
                var propriedadeDistancia = tipoTrecho.GetProperty("Distancia");
                var methodInfo = Repositorio.GetType().GetMethod("CarregarPorCodigo").MakeGenericMethod(tipoTrecho);

                if (comando.rotaTemp)
                {
                    // In this branch the timetable rows are loaded once, before the day loop; the
                    // permanent branch reloads them for every item.
                    var rotasHorario = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaHorarioTemp(comando.codigoRota)).ToList();
                    var rotasTrecho = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarRotaTrechoTemp(comando.codigoRota)).ToList();

                    foreach (RotaHorarios item in comando.listaSetorRotaHorario)
                    {
                        // Only rows for this item's day are removed; schedules of other days stay
                        // as they are.
                        var rotasHorariosDia = rotasHorario.Where(x => x.DiaSemana == (int)item.DiaSemana).ToList();
                        if (rotasHorariosDia.Count() > 0)
                        {
                            foreach (SetorRotaHorarioTemp rotaHorario in rotasHorariosDia)
                                Repositorio.Remover(rotaHorario);
                        }

                        cont = 0;
                        // Resetting per day makes each day's time chain start again from its own
                        // Hora.
                        tempoDivert = 0;

                        foreach (var rotasTemp in rotasTrecho)
                        {
                            var rotaTrecho = methodInfo.Invoke(Repositorio, new object[] { rotasTemp.Codigo });

                            if (tempoDivert > 0)
                            {
                                // Worked example: Hora 08:00, VelMedia 36 and trechos A(500),
                                // B(1000), C. 36 / 3.6 = 10, so B gets 08:00 plus 500 / 10 = 50 s,
                                // which is 08:00:50. C gets 08:00:50 plus 100 s, which is
                                // 08:02:30.
                                cont = (int)(propriedadeDistancia.GetValue(rota) ?? 0);
                                double time = cont / (item.VelMedia / 3.6);
                                // This overwrites Hora on the command's own item, so after the
                                // loop it holds the last trecho's time. A VelMedia of 0 gives an
                                // infinite or NaN value, which TimeSpan.FromSeconds rejects with
                                // an exception caught below.
                                item.Hora = item.Hora + TimeSpan.FromSeconds(time);
                            }

                            rota = rotaTrecho;
                            tempoDivert++;

                            var newObject = new SetorRotaHorarioTemp()
                            {
                                CodigoRotaTemp = comando.codigoRota,
                                CodigoTrechoTmp = rotasTemp.Codigo,
                                DiaSemana = item.DiaSemana.GetHashCode(),
                                Hora = item.Hora,
                                VelMedia = item.VelMedia
                            };
                            Repositorio.Adicionar(newObject);
                        }
                    }
                }
                else
                {
                    var rotasTrecho = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaTrecho(comando.codigoRota)).ToList();

                    foreach (RotaHorarios item in comando.listaSetorRotaHorario)
                    {
                        // Reloaded inside the loop for every item of the list.
                        var rotasHorario = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRotas.CarregarSetorRotaHorario(comando.codigoRota)).ToList();
                        var rotasHorariosDia = rotasHorario.Where(x => x.DiaSemana == (int)item.DiaSemana).ToList();
                        if (rotasHorariosDia.Count() > 0)
                        {
                            foreach (SetorRotaHorario rotaHorario in rotasHorariosDia)
                                Repositorio.Remover(rotaHorario);
                        }

                        cont = 0;
                        tempoDivert = 0;

                        foreach (var rotasTemp in rotasTrecho)
                        {
                            var rotaTrecho = methodInfo.Invoke(Repositorio, new object[] { rotasTemp.Codigo });

                            if (tempoDivert > 0)
                            {
                                cont = (int)(propriedadeDistancia.GetValue(rota) ?? 0);
                                double time = cont / (item.VelMedia / 3.6);
                                item.Hora = item.Hora + TimeSpan.FromSeconds(time);
                            }

                            rota = rotaTrecho;
                            tempoDivert++;

                            SetorRotaHorario newObject = new SetorRotaHorario()
                            {
                                CodigoRota = comando.codigoRota,
                                CodigoTrecho = rotasTemp.Codigo,
                                DiaSemana = item.DiaSemana.GetHashCode(),
                                Hora = item.Hora,
                                VelMedia = item.VelMedia
                            };

                            Repositorio.Adicionar(newObject);
                        }
                    }
                }

                // No data is returned; a successful caller gets only the SalvarSetorRotaHorario
                // message.
                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaHorario),
                    Resposta = null
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ErroSalvarSetorRotaHorario)
                };
            }
        }
    }
}
