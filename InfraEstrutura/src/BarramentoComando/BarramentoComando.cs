using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Collections.Generic;
using Unity;

namespace InfraEstrutura.BarramentoComando
{
    /// <summary>
    /// Barramento de comandos do servidor de dados: cada comando vai ao manipulador registrado no
    /// container para o seu tipo ([ActiveClassUnityCommandHandler]). O barramento é dono dos
    /// manipuladores que resolve e os libera no seu Dispose.
    /// </summary>
    public class BarramentoComando : IBarramentoComando
    {
        #region Atributos

        private readonly IUnityContainer _container;
        private readonly List<IDisposable> _manipuladores = new List<IDisposable>();

        #endregion

        #region Construtores

        public BarramentoComando(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region IBarramentoComando

        /// <summary>
        /// Executa o comando no seu IManipuladorComando; a resposta do manipulador deve ser uma
        /// RespostaComando.
        /// </summary>
        public RespostaComando EnviarComando<TComando>(TComando comando) where TComando : Comando
        {
            var manipulador = Resolver<IManipuladorComando<TComando>>();

            return (RespostaComando)manipulador.Executar(comando);
        }

        public IRespostaComando EnviarComandoGenerico<TComando>(TComando comando) where TComando : Comando
        {
            var manipulador = Resolver<IManipuladorComandoGenerico<TComando>>();
            // The handlers log their own errors through this property.
            manipulador.Logger = new Logger();

            return manipulador.Executar(comando);
        }

        #endregion

        #region Métodos privados

        private TManipulador Resolver<TManipulador>() where TManipulador : IDisposable
        {
            var manipulador = _container.Resolve<TManipulador>();

            lock (_manipuladores)
                _manipuladores.Add(manipulador);

            return manipulador;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            lock (_manipuladores)
            {
                _manipuladores.ForEach(m => m.Dispose());
                _manipuladores.Clear();
            }
        }

        #endregion
    }
}
