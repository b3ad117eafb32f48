/*
 * Implements the route editor's data contract by sending each command over the injected command
 * bus and copying the bus's generic reply into a RespostaComando. Commands that set a route's name
 * (save, full create, rename, duplicate and some activations) first run ValidarDescricaoRota,
 * which reads both route tables through the database service. A failed check returns that
 * validation response and the command is never sent. The outer service builds this class itself
 * and reaches it through its event layer, and both injected dependencies live until Dispose.
 */
using System;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using AutoMapper;
using Aplicacao.Geral.MapProfile;
using Contexto.EditorRotas.DB;
using Contratos = Dominio.EditorRotas.Contratos.Dados;
using ServicosDados = Dominio.EditorRotas.Servicos.Dados;
using Dominio.EditorRotas.ObjetoValor;
using Dominio.EditorRotas.Comandos;
using System.Linq;
using Dominio.EditorRotas.Enumeradores;
using InfraEstrutura.Utils;

namespace Dominio.EditorRotas.Servicos.Dados
{
    /// <summary>
    /// Database layer. The name-checking commands are validated before they are sent to the command
    /// bus. The bus reply is then mapped into a RespostaComando.
    /// </summary>
    public class EditorRotasComandoServicoDadosBD : Contratos.Dados.IEditorRotasComandoServicoDados, IDisposable
    {
        #region [ Atributos ]
        /// <summary>
        /// Every command goes through this bus, and each method casts the reply to
        /// RespostaComandoGenerico with the payload type that command is expected to return.
        /// </summary>
        private IBarramentoComando _barramentoComando;
        /// <summary>
        /// Used only for reads: CarregarTodos in the duplicate-name check and CarregarPorCodigo in
        /// activation and sector validation.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoEditorRotas> _servicoBD;
        #endregion

        #region [ Construtor ]
        /// <summary>
        /// Construtor geral
        /// </summary>
        /// <param name="barramentoComando"></param>
        /// <param name="servicoBD"></param>
        public EditorRotasComandoServicoDadosBD(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoEditorRotas> servicoBD)
        {
            // Neither argument is checked here. A null bus only fails when a command is sent, and
            // a null database service only fails when a check runs.
            _barramentoComando = barramentoComando;
            _servicoBD = servicoBD;
        }
        #endregion
        #region [ Layer de negócio ]
        /// <summary>
        /// Liberar recursos
        /// </summary>
        public void Dispose()
        {
            // Disposes the bus and the database service even though they were passed in. Callers
            // must not use them after this.
            if (_barramentoComando != null)
                _barramentoComando.Dispose();
            // Each dependency is null-checked on its own, so a missing bus still lets the database
            // service be disposed.
            if (_servicoBD != null)
                _servicoBD.Dispose();
        }
        #endregion
        #region ::EVENTOS PARTE UM ::
        /// <summary>
        /// The route's own Codigo is excluded from the check, so saving a route under its unchanged
        /// name passes.
        /// </summary>
        public RespostaComando SalvarSetorRota(SalvarSetorRotaComando comando)
        {
            // A duplicate name stops the command before it reaches the bus, and the validation
            // failure is returned as is.
            var respValidarDescricao = ValidarDescricaoRota(comando.SetorRota);
            if (respValidarDescricao.Sucesso)
            {

                // The cast assumes the bus replies with this generic type. Any other type throws
                // and is caught by the outer layer.
                var _comando = (RespostaComandoGenerico<RotaSetor>)_barramentoComando.EnviarComandoGenerico<SalvarSetorRotaComando>(comando);
                // Mensagem goes into exactly one of the two message fields, chosen by IsSucesso,
                // and the other gets an empty string. For example, IsSucesso false with Mensagem
                // "x" gives MensagemErro "x" and MensagemSucesso "". The other methods use the
                // same mapping.
                return new RespostaComando()
                {
                    Sucesso = _comando.IsSucesso,
                    MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                    MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                    Objeto = _comando.Resposta
                };

            }
            else
            {
                // This response has Sucesso false and the duplicate-name message, and its
                // MensagemSucesso and Objeto are left unset.
                return respValidarDescricao;
            }
        }

        /// <summary>
        /// Uses the same validate-then-send flow as SalvarSetorRota, checking the command's
        /// SetorRota against the table chosen by its RotasTemp flag.
        /// </summary>
        public RespostaComando CriarRotaCompleta(CriarRotaCompletaComando comando)
        {
            var respValidarDescricao = ValidarDescricaoRota(comando.SetorRota);
            if (respValidarDescricao.Sucesso)
            {

                // The reply is expected to carry a RotaSetor, which becomes Objeto.
                var _comando = (RespostaComandoGenerico<RotaSetor>)_barramentoComando.EnviarComandoGenerico<CriarRotaCompletaComando>(comando);

                return new RespostaComando()
                {
                    Sucesso = _comando.IsSucesso,
                    MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                    MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                    Objeto = _comando.Resposta
                };
            }
            else
            {
                return respValidarDescricao;
            }
        }

        /// <summary>
        /// The reply is typed with the SetorRota entity rather than the RotaSetor value object, so
        /// Objeto holds an entity.
        /// </summary>
        public RespostaComando ExcluirSetorRota(ExcluirSetorRotaComando comando)
        {
            // Deletion has no name check.
            var _comando = (RespostaComandoGenerico<Contexto.EditorRotas.Entidades.SetorRota>)_barramentoComando.EnviarComandoGenerico<ExcluirSetorRotaComando>(comando);

            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// Example: a permanent route with Ativo "F", a DataHoraUltimaAtivacao set and a
        /// DataAgendamento on the command is name-checked. The same route with Ativo "T", or with
        /// no DataAgendamento, is sent straight to the bus.
        /// </summary>
        public RespostaComando AtivarSetorRota(AtivarSetorRotaComando comando)
        {

            // Activation succeeds without a name check unless the conditions below require one.
            RespostaComando respValidarDescricao = new RespostaComando() { Sucesso = true };
            // Inside this branch comando.RotaTemp is false, so the RotaSetor built below has
            // RotasTemp false and its own code is excluded from the permanent table only.
            if (!comando.RotaTemp)
            {
                // The check targets the one case that ValidarDescricaoRota ignores when counting
                // other routes: an inactive route activated before. Another route may have taken
                // its name meanwhile, so the name is checked again before reactivation.
                var rotaBase = _servicoBD.CarregarPorCodigo<Contexto.EditorRotas.Entidades.SetorRota>((comando.Codigo));

                // The name is rechecked only for an existing, inactive route that was activated
                // before and is now being activated on a schedule. Temporary routes and missing
                // routes skip the check.
                if (rotaBase?.DataHoraUltimaAtivacao != null && comando.DataAgendamento != null && rotaBase.Ativo.Equals("F"))
                    respValidarDescricao = ValidarDescricaoRota(new RotaSetor()
                    {
                        Codigo = rotaBase.Codigo,
                        CodigoSetor = rotaBase.CodigoSetor,
                        Descricao = rotaBase.Descricao,
                        RotasTemp = comando.RotaTemp
                    }); ;

            }


            // When no check ran, this is the default response built above with Sucesso true.
            if (respValidarDescricao.Sucesso)
            {
                // The activation reply carries a string payload.
                var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<AtivarSetorRotaComando>(comando);

                return new RespostaComando()
                {
                    Sucesso = _comando.IsSucesso,
                    MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                    MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                    Objeto = _comando.Resposta
                };
            }
            else
            {
                return respValidarDescricao;
            }
        }

        /// <summary>
        /// Settings carry no route name, so the command is sent without validation and the reply's
        /// Configuracoes becomes Objeto.
        /// </summary>
        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            var _comando = (RespostaComandoGenerico<Configuracoes>)_barramentoComando.EnviarComandoGenerico<SalvarConfiguracoesComando>(comando);

            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// The description checked is whatever comando.Rota.Descricao holds. Because the route's
        /// own Codigo is excluded, renaming to a different letter case of the same name passes.
        /// </summary>
        public RespostaComando RenomearRota(RenomearRotaComando comando)
        {
            var respValidarDescricao = ValidarDescricaoRota(comando.Rota);
            if (respValidarDescricao.Sucesso)
            {
                var _comando = (RespostaComandoGenerico<RotaSetor>)_barramentoComando.EnviarComandoGenerico<RenomearRotaComando>(comando);

                return new RespostaComando()
                {
                    Sucesso = _comando.IsSucesso,
                    MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                    MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                    Objeto = _comando.Resposta
                };
            }
            else
            {
                return respValidarDescricao;
            }
        }

        /// <summary>
        /// A name is a duplicate when a route that is not deleted in the same sector has the same
        /// description, ignoring case. Temporary routes are always counted. Permanent routes count
        /// only if active or never activated. A null description on the input throws.
        /// </summary>
        public RespostaComando ValidarDescricaoRota(RotaSetor rota)
        {
            // These queries are deferred, so nothing is filtered until Count() runs below.
            var rotasTemp = _servicoBD.CarregarTodos<Contexto.EditorRotas.Entidades.SetorRotaTemp>().AsQueryable();
            var rotas = _servicoBD.CarregarTodos<Contexto.EditorRotas.Entidades.SetorRota>().AsQueryable();
            // Names are compared after ToUpper, so "Rota A" and "ROTA a" clash. Apagado is matched
            // against the exact string "F".
            var temRotaTemp = rotasTemp.Where(rt => rt.Descricao.ToUpper().Equals(rota.Descricao.ToUpper()) && rt.Apagado.Equals("F") && rt.CodigoSetor == rota.CodigoSetor).Select(rt => rt.Codigo);
            // Example: a permanent route with Ativo "F" and a DataHoraUltimaAtivacao set is
            // ignored, but with a null DataHoraUltimaAtivacao it counts.
            var temRota = rotas.Where(r => r.Descricao.ToUpper().Equals(rota.Descricao.ToUpper()) && r.Apagado.Equals("F") && (r.Ativo.Equals("T") || r.DataHoraUltimaAtivacao == null) && r.CodigoSetor == rota.CodigoSetor).Select(r => r.Codigo);

            // The route's own code is excluded only from the table it belongs to, so a temporary
            // copy can still clash with its permanent route.
            if (rota.RotasTemp)
                temRotaTemp = temRotaTemp.Where(x => x != rota.Codigo);
            else
                temRota = temRota.Where(x => x != rota.Codigo);

            // Union removes duplicates by code, so a temporary and a permanent route that share a
            // code count as one.
            int rotasComNome = temRotaTemp.Union(temRota).Count();

            // The duplicate message is read from the XML resource by enum key, while
            // ValidarDescricaoSetor uses the enum's Descricao() instead.
            if (rotasComNome > 0)
                return new RespostaComando() { Sucesso = false, MensagemErro = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.MensagemRotaDescricaoDuplicada) };
            else
                return new RespostaComando() { Sucesso = true };
        }

        /// <summary>
        /// Makes a single lookup by CodigoSetor, and Sucesso is true whenever that lookup returns a
        /// row.
        /// </summary>
        public RespostaComando ValidarDescricaoSetor(RotaSetor rota)
        {
            var setor = _servicoBD.CarregarPorCodigo<Contexto.EditorRotas.Entidades.Setor>(rota.CodigoSetor);

            // This message comes from the enum's Descricao() and not from the XML resource.
            if (setor == null)
                return new RespostaComando() { Sucesso = false, MensagemErro = EMensagensRetornoSetorRota.MensagemSetorNaoExistente.Descricao() };
            else
                return new RespostaComando() { Sucesso = true };
        }

        /// <summary>
        /// rotaClone exists only for the check. The command itself is sent unchanged, keeping its
        /// own Rota.Codigo.
        /// </summary>
        public RespostaComando DuplicarRota(DuplicarRotaComando comando)
        {
            // Code 0 means no existing route is excluded, so any other route with this name blocks
            // the duplicate.
            var rotaClone = new RotaSetor()
            {
                Descricao = comando.Rota.Descricao,
                RotasTemp = comando.Rota.RotasTemp,
                Codigo = 0,
                CodigoSetor = comando.Rota.CodigoSetor
            };

            var respValidarDescricao = ValidarDescricaoRota(rotaClone);
            if (respValidarDescricao.Sucesso)
            {


                // The duplicated route comes back as a RotaSetor in Objeto.
                var _comando = (RespostaComandoGenerico<RotaSetor>)_barramentoComando.EnviarComandoGenerico<DuplicarRotaComando>(comando);

                return new RespostaComando()
                {
                    Sucesso = _comando.IsSucesso,
                    MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                    MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                    Objeto = _comando.Resposta
                };
            }
            else
            {
                return respValidarDescricao;
            }
        }

        /// <summary>
        /// No name check is made, and the reply payload is a string.
        /// </summary>
        public RespostaComando SalvarEtapa1(SalvarEtapa1Comando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<SalvarEtapa1Comando>(comando);

            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// The reply payload is a list of InconformidadesTrechos, passed on as Objeto.
        /// </summary>
        public RespostaComando SalvarInconformidades(SalvarInconformidadeComando comando)
        {
            var _comando = (RespostaComandoGenerico<System.Collections.Generic.List<InconformidadesTrechos>>)_barramentoComando.EnviarComandoGenerico<SalvarInconformidadeComando>(comando);

            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// Unlike DuplicarRota, cloning sends the command with no duplicate-name check.
        /// </summary>
        public RespostaComando ClonarRota(ClonarRotaComando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<ClonarRotaComando>(comando);

            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// No validation is made, and the message fields are split by IsSucesso as in the other
        /// methods.
        /// </summary>
        public RespostaComando AvancarEtapa(AvancarEtapaComando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<AvancarEtapaComando>(comando);

            // This reply leaves Objeto unset, so callers get no payload from it.
            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                MensagemErro = !_comando.IsSucesso ? _comando.Mensagem : String.Empty,
            };
        }

        /// <summary>
        /// The route points are sent with no validation, and the string reply becomes Objeto.
        /// </summary>
        public RespostaComando SalvarPacmans(SalvarPacmansRotaComando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<SalvarPacmansRotaComando>(comando);
            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// The client schedule is sent with no validation, and the string payload becomes Objeto.
        /// </summary>
        public RespostaComando SalvarSetorRotaHorario(SalvarSetorRotaHorarioComando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<SalvarSetorRotaHorarioComando>(comando);
            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// The route agenda is sent with no validation, and the string payload becomes Objeto.
        /// </summary>
        public RespostaComando SalvarAgendaRota(SalvarAgendaRotaComando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<SalvarAgendaRotaComando>(comando);
            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        /// <summary>
        /// The mobile visibility change is sent with no validation, and the string payload becomes
        /// Objeto.
        /// </summary>
        public RespostaComando AlterarRotaMobile(AlterarMobileRotaComando comando)
        {
            var _comando = (RespostaComandoGenerico<string>)_barramentoComando.EnviarComandoGenerico<AlterarMobileRotaComando>(comando);

            return new RespostaComando()
            {
                Sucesso = _comando.IsSucesso,
                MensagemErro = _comando.IsSucesso ? String.Empty : _comando.Mensagem,
                MensagemSucesso = _comando.IsSucesso ? _comando.Mensagem : String.Empty,
                Objeto = _comando.Resposta
            };
        }

        #endregion
    }
}
