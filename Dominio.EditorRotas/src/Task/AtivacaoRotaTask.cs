/*
 * Activates route sectors whose scheduled date has arrived: a timer calls run, which loads the
 * scheduled routes through the query service and sends one activation command per route through
 * the command service. The interval in minutes comes from application settings. CreateInstace
 * keeps one shared instance, though the public constructor also starts a timer of its own.
 */
using Dominio.EditorRotas.Comandos;
using Dominio.EditorRotas.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.Tasks;
using System;
using System.Configuration;

namespace Dominio.EditorRotas.Task
{
    public class AtivacaoRotaTask : RastreamentoTask
    {
        #region Atributos 

        private readonly IEditorRotasComandoServicoDados _comando;
        private readonly IEditorRotasConsultaServicoDados _consulta;

        private static object _lock = new object();
        private static AtivacaoRotaTask instance = null;

        #endregion

        #region Propriedades

        public static AtivacaoRotaTask Instance() => instance;

        #endregion

        #region Construtores

        public static AtivacaoRotaTask CreateInstace(IEditorRotasComandoServicoDados comando, IEditorRotasConsultaServicoDados consulta)
        {
            // The lock makes concurrent first calls create only one instance; later calls return
            // the existing one and ignore their arguments.
            lock (_lock)
            {
                return instance ?? (instance = new AtivacaoRotaTask(comando, consulta));
            }
        }

        /// <summary>
        /// COnstrutor base do servico
        /// </summary>
        /// <param name="comando"></param>
        /// <param name="consulta"></param>
        public AtivacaoRotaTask(IEditorRotasComandoServicoDados comando, IEditorRotasConsultaServicoDados consulta)
        {
            _comando = comando;
            _consulta = consulta;
            this.Init();
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Tempo em minutos para iterar no metodo
        /// </summary>
        /// <returns></returns>
        private int TempoMinutosIntervaloAtivacao()
        {
            try
            {
                // A missing key makes AppSettings return null, so ToString throws and the catch
                // returns 120 minutes; a present but non-numeric value parses to 0 instead.
                string configuracao = ConfigurationManager.AppSettings["TempoMinutosIntervaloAtivacaoEditorRotas"].ToString();
                int saida;
                int.TryParse(configuracao, out saida);
                return saida;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return 120;
            }
        }

        #endregion

        #region Métodos Públicos
        /// <summary>
        /// The setting is read twice; the second value is converted to milliseconds, e.g. 120
        /// minutes gives 7,200,000.
        /// </summary>
        public void Init() => this.ConfigurarTimer(this.TempoMinutosIntervaloAtivacao(), 60000 * this.TempoMinutosIntervaloAtivacao());

        public override void run(object stateInfo)
        {
            try
            {
                var rotasEditorRotasEvento = _consulta.CarregarSetorRotaPorDataAgendada();

                if(rotasEditorRotasEvento != null)
                {
                    foreach (var rotaEditorRotasEvento in rotasEditorRotasEvento)
                    {
                        // Each activation is stamped with the local clock. An exception here ends
                        // the loop, so the remaining routes wait for the next tick.
                        _comando.AtivarSetorRota(new AtivarSetorRotaComando(rotaEditorRotasEvento.CodigoRota, rotaEditorRotasEvento.RotasTemp, (int)rotaEditorRotasEvento.CodigoEmpresa,  rotaEditorRotasEvento.CodigoUsuario, DateTime.Now));
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
