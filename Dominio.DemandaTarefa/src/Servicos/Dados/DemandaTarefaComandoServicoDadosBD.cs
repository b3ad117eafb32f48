/*
 * Sends the demand and task commands through the injected command bus, and most methods return the
 * bus's response directly. The token update by session works differently: before sending, it loads
 * the company's app configuration for the device vertical table. It uses that configuration to
 * find the device row and then the registration row for the device's group, and copies the
 * registration code into the command. Lookup failures are logged but do not stop the send. Both
 * injected services are owned here and disposed together.
 */
using System;
using System.Data;
using System.Linq;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.Util;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando;
using InfraEstrutura.BarramentoComando.Config;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.BarramentoComando.Manipuladores;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    internal class DemandaTarefaComandoServicoDadosBD : IDemandaTarefaComandoServicoDados
    {
        private IBarramentoComando _barramentoComando;

        /// <summary>
        /// Read only by the token lookup path; the other methods use the bus alone.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoDemandaTarefa> _servicoBD;
        public DemandaTarefaComandoServicoDadosBD(IBarramentoComando barramento, IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD)
        {
            _barramentoComando = barramento;
            _servicoBD = servicoBD;
        }


        public RespostaComando SalvarDemanda(SalvarDemandaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando ExcluirDemanda(ExcluirDemandaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando ExcluirTarefa(ExcluirTarefaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando SalvarTarefa(SalvarTarefaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando EnviarTarefas(EnviarTarefasComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public IRespostaComando AdicionarAlteracoesDadosDeApoio(AlteracaoDadoApoioFiscalComando comando)
        {
            // Uses the generic send and returns its IRespostaComando result as is, unlike the
            // RespostaComando methods above.
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public void Dispose()
        {
            if (_barramentoComando != null)
            {
                _barramentoComando.Dispose();
                _barramentoComando = null;
            }

            // _servicoBD is set to null even when it was already null, so a second Dispose call
            // does nothing.
            if (_servicoBD != null)
                _servicoBD.Dispose();

            _servicoBD = null;
        }

        public void AtualizarTokenPorSessao(AtualizarTokenSessaoComando comando)
        {

            try
            {
                // Null here means the app or its device table is not configured for this company,
                // and the command is then sent with its token unchanged.
                var lTabvertDispositivo = CarregarConfiguracaoTabelaVerticalDispostivo(comando.CodigoEmpresa);
                if (lTabvertDispositivo != null)
                {
                    var lTabVertDispPorId = _servicoBD.CarregarPorEspecificacoes(
                     DemandaTarefaEspecificacao.CarregarDispositivoPorConfig(lTabvertDispositivo, comando.CodigoDispositivo))
                     .FirstOrDefault();

                    if (lTabVertDispPorId != null)
                    {
                        // This lookup uses the device row's CodigoGrupo, not the device code, so
                        // it can run only after the device row above has been found.
                        var lRegistroGoogle = _servicoBD.CarregarPorEspecificacoes(
                            DemandaTarefaEspecificacao.CarregarDispositivoRegistrationPorConfig(lTabvertDispositivo, lTabVertDispPorId.CodigoGrupo))
                            .FirstOrDefault();

                        if (lRegistroGoogle != null)
                        {
                            // Set only when all three lookups succeed; otherwise the command is
                            // sent with whatever CodigoTokenGoogle it already held.
                            comando.CodigoTokenGoogle = lRegistroGoogle.Codigo;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // A second log entry adds context to the first. The method still falls through to
                // the send below.
                Logger.Error(new Exception("Não foi possível encontrar tabela vertical para dispostivo | salvar registro google para o dispositivo!"));
            }

            // Runs in every case after the try/catch, so the command reaches the bus whether or
            // not the token was filled in. Exceptions thrown by the bus itself are not caught
            // here.
            _barramentoComando.EnviarComandoGenerico(comando);
        }

        /// <summary>
        /// Builds the device vertical table description for one company: the table code, the field
        /// that holds the device code and the field that holds the registration. Names are compared
        /// against the Descricao of enum values with Equals, so NomeAplicativo and each
        /// Identificador must match those descriptions exactly.
        /// </summary>
        private ConfiguracaoTabelaDispositivo CarregarConfiguracaoTabelaVerticalDispostivo(int codigoEmpresa)
        {
            var lNomeTabVert = Enumeradores.TabelasDemandaTarefa.Dispositivo.Descricao();
            var lDescricaoApp = (MnmonicoAplicacao.DemandaTarefa).Descricao();
            var lIdCodigoDispositivo = Enumeradores.TabelasCamposDemandaTarea.CodigoDispositivo.Descricao();
            var lIdRegistroGoogle = Enumeradores.TabelasCamposDemandaTarea.RegistroGoogle.Descricao();

            // If more than one configuration matches the app name and company, FirstOrDefault
            // takes the first.
            var lConfiguracaoApp = _servicoBD.CarregarTodos<ConfiguracaoApp>()
                .FirstOrDefault(x => x.NomeAplicativo.Equals(lDescricaoApp) &&
                    x.CodigoEmpresa == codigoEmpresa);

            if (lConfiguracaoApp != null)
            {
                // The app's own table whose identifier matches.
                var lconfig = _servicoBD.CarregarTodos<ConfiguracaoAppTabela>(x => x.ConfiguracaoAppTabelaCampo)
                    .AsQueryable()
                    .Where(cc => cc.Identificador.Equals(lNomeTabVert) && cc.CodigoConfiguracaoApp == lConfiguracaoApp.Codigo)
                    .FirstOrDefault();

                if (lconfig != null)
                {
                    var lConfigTabVert = new ConfiguracaoTabelaDispositivo()
                    {
                        CodigoTabela = lconfig.CodigoTabelaVertical
                    };

                    // Single throws when the table has no field with this identifier or has more
                    // than one. The exception reaches the catch in AtualizarTokenPorSessao, which
                    // logs it and still sends the command without a token.
                    var lResultadoCampo = lconfig.ConfiguracaoAppTabelaCampo.Single(x => x.Identificador.Equals(lIdCodigoDispositivo));
                    lConfigTabVert.CodigoCampoChave = lResultadoCampo.CodigoCampoTabelaVertical;

                    lResultadoCampo = lconfig.ConfiguracaoAppTabelaCampo.Single(x => x.Identificador.Equals(lIdRegistroGoogle));
                    lConfigTabVert.CodigoCampoRegistroGoogle = lResultadoCampo.CodigoCampoTabelaVertical;

                    return lConfigTabVert;
                }
            }

            // Returned when either the app configuration or its device table entry is missing for
            // the company.
            return null;
        }

        public RespostaComando AlterarVisibilidadeFotoDemanda(AlterarVisibilidadeFotoDemandaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public void SalvarNomeColaborador(SalvarNomeColaboradorComando comando)
        {
            _barramentoComando.EnviarComando(comando);
        }
    }
}
