/*
 * Validates and forwards RD editing commands, and turns every failure into a failed
 * IRespostaComando instead of an exception. Each call goes through a chain built in the
 * constructor. This class checks required codes and hands the command to
 * EditorRDComandoServicoDadosEventos, which passes it to EditorRDComandoServicoDadosBD, which
 * sends it on the command bus. Deletion, approval and rejection append a history entry through the
 * same chain, but only after the main command reports success. Disposing this object disposes the
 * chain, which ends by disposing the bus and the query service.
 */
using Contexto.RD.DB;
using Contexto.RD.Tipos;
using Dominio.EditorRD.Especificacao.Comandos;
using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Enumeradores;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;

namespace Dominio.EditorRD.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class EditorRDComandoServicoDados : IEditorRDComandoServicoDados
    {

        /// <summary>
        /// Head of the chain that every public method delegates to. History entries written after
        /// deletion, approval or rejection also go here directly, so they skip the checks in
        /// GravarHistoricoRD below.
        /// </summary>
        private EditorRDComandoServicoDadosEventos _servico;

        /// <summary>
        /// The injected bus and query service go to the BD layer and the cache goes to the Eventos
        /// layer. This class keeps no reference of its own to any of them, so they are released
        /// only through Dispose.
        /// </summary>
        public EditorRDComandoServicoDados(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoRD> servicoBD, ICache cache)
        {
            _servico = new EditorRDComandoServicoDadosEventos(new EditorRDComandoServicoDadosBD(barramentoComando, servicoBD), cache);
        }

        public IRespostaComando GravarHistoricoRD(AdicionarHistoricoRDComando comando)
        {
            try
            {
                // A code of zero counts as missing, while negative codes pass this check. Failures
                // from these checks carry an Exception in Resposta, unlike most methods here,
                // which carry a string.
                if (comando.CodigoUsuario == 0)
                    return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = "Falta Codigo do Usuario", Resposta = new Exception("Falta Codigo do Usuario") };

                if (comando.CodigoSetorManual == 0)
                    return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = "Falta Codigo do Setor Manual (RD)", Resposta = new Exception("Falta Codigo do Setor Manual (RD)") };

                // Rejects timestamps 24 hours or more before local now. With now at 10:00, 10:00
                // on the previous day is rejected and 10:01 is accepted. Future timestamps are not
                // limited.
                if (comando.DataHora <= DateTime.Now.AddDays(-1))
                    return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = "Jovem, A data que está sendo inserida me parece um pouco atrasada para o histórico que está tentando adicionar, não está?", Resposta = new Exception("Jovem, A data que está sendo inserida me parece um pouco atrasada para o histórico que está tentando adicionar, não está?") };

                return _servico.GravarHistoricoRD(comando);
            }
            catch (Exception ex)
            {
                // Exceptions from the checks or from the chain are logged and returned as a failed
                // response carrying the exception itself, so this method does not throw.
                Logger.Error(ex);
                return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex };
            }
        }

        public IRespostaComando ExcluirRD(ExcluirRDComando comando)
        {
            try
            {
                if (comando.CodigoUsuario == 0)
                    return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = "Falta Codigo do Usuario", Resposta = new Exception("Falta Codigo do Usuario") };

                if (comando.CodigoSetorManual == 0)
                    return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = "Falta Codigo do Setor Manual (RD)", Resposta = new Exception("Falta Codigo do Setor Manual (RD)") };

                // The deletion runs first, and its response is what the caller receives.
                var resultado = _servico.ExcluirRD(comando);

                // History is written only on success and bypasses the checks of GravarHistoricoRD.
                // The history response is discarded, so a failed history write leaves the returned
                // result unchanged. An exception thrown while writing history is caught below and
                // replaces the success with a failure response.
                if (resultado.IsSucesso)
                    _servico.GravarHistoricoRD(new AdicionarHistoricoRDComando
                    {
                        CodigoSetorManual = comando.CodigoSetorManual,
                        CodigoUsuario = comando.CodigoUsuario,
                        DataHora = DateTime.Now,
                        Homologado = TiposLogicos.F,
                        Tipo = TiposHistoricos.Exclusao
                    });

                return resultado;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<Exception> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex };
            }
        }

        public IRespostaComando RecuperarRdOriginal(RecuperarRdOriginalComando comando)
        {
            try
            {
                // Same zero-code checks as deletion, but here the failure carries the message
                // string in Resposta rather than an Exception.
                if (comando.CodigoUsuario == 0)
                    return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = "Falta Codigo do Usuario", Resposta = "Falta Codigo do Usuario" };

                if (comando.CodigoSetorManual == 0)
                    return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = "Falta Codigo do Setor Manual (RD)", Resposta = "Falta Codigo do Setor Manual (RD)" };

                return _servico.RecuperarRdOriginal(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando SalvarApontamento(ApontamentosComando comando)
        {
            try
            {
                // No validation happens here: the command goes straight down the chain, and only
                // exceptions are turned into failed responses.
                return _servico.SalvarApontamento(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando SalvarModeloRD(SalvarModeloRDComando comando)
        {
            try
            {
                return _servico.SalvarModeloRD(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public void Dispose()
        {
            // Disposes the chain, which ends by disposing the command bus and query service passed
            // to the constructor.
            _servico.Dispose();
        }

        public IRespostaComando SalvarConfiguracao(SalvarConfiguracaoComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracao(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando HomologarRD(HomologarRDComando comando)
        {
            try
            {
                // The approval runs first. History is appended only when it succeeds, and the
                // approval's own response is returned either way.
                var resultado = _servico.HomologarRD(comando);

                if (resultado.IsSucesso)
                {
                    // Origem decides which key the same Codigo fills: CodigoSetorRealizado for an
                    // automatic record, CodigoSetorManual otherwise. Both branches log type
                    // DirecionadoManualRD and map the bool Homologado to TiposLogicos.T or
                    // TiposLogicos.F.
                    if (comando.Origem == TipoOrigem.Automatica)
                        _servico.GravarHistoricoRD(new AdicionarHistoricoRDComando()
                        {
                            CodigoSetorRealizado = comando.Codigo,
                            CodigoUsuario = comando.CodigoUsuario,
                            NomeUsuario = comando.NomeUsuario,
                            DataHora = DateTime.Now,
                            Homologado = comando.Homologado ? TiposLogicos.T : TiposLogicos.F,
                            Tipo = TiposHistoricos.DirecionadoManualRD
                        });
                    else
                        _servico.GravarHistoricoRD(new AdicionarHistoricoRDComando()
                        {
                            CodigoSetorManual = comando.Codigo,
                            CodigoUsuario = comando.CodigoUsuario,
                            NomeUsuario = comando.NomeUsuario,
                            DataHora = DateTime.Now,
                            Homologado = comando.Homologado ? TiposLogicos.T : TiposLogicos.F,
                            Tipo = TiposHistoricos.DirecionadoManualRD
                        });
                }

                return resultado;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando RecuperarRdOriginalAutomatica(RecuperarRdOriginalAutomaticaComando comando)
        {
            try
            {
                if (comando.CodigoUsuario == 0)
                    return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = "Falta Codigo do Usuario", Resposta = "Falta Codigo do Usuario" };

                // Automatic records are keyed by CodigoSetorRealizado, so that is the code checked
                // here in place of CodigoSetorManual.
                if (comando.CodigoSetorRealizado == 0)
                    return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = "Falta Codigo do Setor Manual (RD)", Resposta = "Falta Codigo do Setor Manual (RD)" };

                return _servico.RecuperarRdOriginalAutomatica(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando HomologarEmMassa(HomologarEmMassaComando comando)
        {
            try
            {
                // Unlike HomologarRD, this method appends no history entry.
                return _servico.HomologarEmMassa(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando RemoverModeloRD(RemoverModeloRDComando comando)
        {
            try
            {
                return _servico.RemoverModeloRD(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }

        public IRespostaComando ReprovarRD(ReprovarRDComando comando)
        {
            try
            {
                var resultado = _servico.ReprovarRD(comando);

                if (resultado.IsSucesso)
                {
                    // Same key choice as HomologarRD, but the history type is
                    // AlteracaoValidacaoRD. Reprovado is stored as the char 'T' or 'F', while
                    // Homologado uses TiposLogicos, so the two flags are mapped differently.
                    if (comando.Origem == TipoOrigem.Automatica)
                    {
                        _servico.GravarHistoricoRD(new AdicionarHistoricoRDComando()
                        {
                            CodigoSetorRealizado = comando.Codigo,
                            CodigoUsuario = comando.CodigoUsuario,
                            NomeUsuario = comando.NomeUsuario,
                            DataHora = DateTime.Now,
                            Homologado = comando.Homologado ? TiposLogicos.T : TiposLogicos.F,
                            Reprovado = comando.Reprovado ? 'T' : 'F',
                            Tipo = TiposHistoricos.AlteracaoValidacaoRD
                        });
                    }
                    else
                    {
                        _servico.GravarHistoricoRD(new AdicionarHistoricoRDComando()
                        {
                            CodigoSetorManual = comando.Codigo,
                            CodigoUsuario = comando.CodigoUsuario,
                            NomeUsuario = comando.NomeUsuario,
                            DataHora = DateTime.Now,
                            Homologado = comando.Homologado ? TiposLogicos.T : TiposLogicos.F,
                            Reprovado = comando.Reprovado ? 'T' : 'F',
                            Tipo = TiposHistoricos.AlteracaoValidacaoRD
                        });
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string> { IsSucesso = false, Mensagem = ex.Message, Resposta = ex.Message };
            }
        }
    }
}
