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
using Dominio.EditorRotas.Enumeradores;

namespace Dominio.EditorRotas.Servicos.Dados
{
    /// <summary>
    /// Outer layer. Every command goes through the event layer, and any exception is logged and
    /// turned into a null result.
    /// </summary>
    [ActiveClassUnityDados]
    public class EditorRotasComandoServicoDados : Contratos.Dados.IEditorRotasComandoServicoDados, IDisposable
    {
        #region [ Atributos ]
        private EditorRotasComandoServicoDadosEventos _servico;
        #endregion

        #region [ Construtores ]
        /// <summary>
        /// Construtor geral
        /// </summary>
        /// <param name="barramentoComando">Arquivo de barramento de comando(interno do servidor)</param>
        /// <param name="servicoBD">Serviço de acesso às entidades do contexto</param>
        /// <param name="cache">Para poder processar e gerar o cache</param>
        public EditorRotasComandoServicoDados(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoEditorRotas> servicoBD, ICache cache)
        {
            // This instance owns the event layer and, through it, the database layer it builds
            // here.
            this._servico = new EditorRotasComandoServicoDadosEventos(new ServicosDados.EditorRotasComandoServicoDadosBD(barramentoComando, servicoBD),
                                                                      cache);
        }
        #endregion

        #region IDisposable Members


        /// <summary>
        /// Liberar recursos
        /// </summary>
        public void Dispose()
        {
            // Disposing cascades down to the command bus and the database service that were given
            // to the constructor.
            this._servico.Dispose();
        }
        #endregion

        #region ::EVENTOS OBRIGATÓRIOS ::
        /// <summary>
        /// Salva os dados de setor rota
        /// </summary>
        /// <param name="comando">todos os campos necessários para o editor de rotas</param>
        /// <returns></returns>
        public RespostaComando SalvarSetorRota(SalvarSetorRotaComando comando)
        {
            // Like every method below, this returns null on any exception, including a failed cast
            // of the bus reply. Callers must check for null before reading Sucesso.
            try
            {
                return _servico.SalvarSetorRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Criar uma Nova rota a partir de um trecho
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando CriarRotaCompleta(CriarRotaCompletaComando comando)
        {
            try
            {
                return _servico.CriarRotaCompleta(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Excluir rota principal
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando ExcluirSetorRota(ExcluirSetorRotaComando comando)
        {
            try
            {
                return _servico.ExcluirSetorRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Ativar rota principal
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando AtivarSetorRota(AtivarSetorRotaComando comando)
        {
            try
            {
                return _servico.AtivarSetorRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Salvar configurações
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracoes(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Renomear Rota principal
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando RenomearRota(RenomearRotaComando comando)
        {
            try
            {
                return _servico.RenomearRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }


        /// <summary>
        /// Duplicar rota principal
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando DuplicarRota(DuplicarRotaComando comando)
        {
            try
            {
                return _servico.DuplicarRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Salvar etapa 1 de criacao de rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando SalvarEtapa1(SalvarEtapa1Comando comando)
        {
            try
            {
                return _servico.SalvarEtapa1(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Salvar inconformidades - Etapa 3 de criacao de rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando SalvarInconformidades(SalvarInconformidadeComando comando)
        {
            try
            {
                return _servico.SalvarInconformidades(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }


        /// <summary>
        /// Clonar rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando ClonarRota(ClonarRotaComando comando)
        {
            try
            {
                return _servico.ClonarRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Avançar etapa da rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando AvancarEtapa(AvancarEtapaComando comando)
        {
            try
            {
                return _servico.AvancarEtapa(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Método para salvar os pontos da rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando SalvarPacmans(SalvarPacmansRotaComando comando)
        {
            try
            {
                return _servico.SalvarPacmans(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Método para salvar os horarios dos clientes da rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando SalvarSetorRotaHorario(SalvarSetorRotaHorarioComando comando)
        {
            try
            {
                return _servico.SalvarSetorRotaHorario(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Verifica se o nome da rota existe na mesma base de setor
        /// </summary>
        /// <param name="rota"></param>
        /// <returns></returns>
        public RespostaComando ValidarDescricaoRota(RotaSetor rota)
        {
            // Returns a failed response when the name is taken, but returns null when the query
            // itself throws.
            try
            {
                return _servico.ValidarDescricaoRota(rota);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Método para salvar a agenda da rota
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando SalvarAgendaRota(SalvarAgendaRotaComando comando)
        {
            try
            {
                return _servico.SalvarAgendaRota(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Salvar visibildiade da rota no mobile
        /// </summary>
        /// <param name="comando"></param>
        /// <returns></returns>
        public RespostaComando AlterarRotaMobile(AlterarMobileRotaComando comando)
        {
            try
            {
                return _servico.AlterarRotaMobile(comando);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        /// <summary>
        /// Checks only that the sector code exists, not the route name.
        /// </summary>
        public RespostaComando ValidarDescricaoSetor(RotaSetor rotaSetor)
        {
            try
            {
                return _servico.ValidarDescricaoSetor(rotaSetor);
            }
            catch (Exception exec)
            {
                Logger.Error(exec);
                return null;
            }
        }

        #endregion
    }
}
