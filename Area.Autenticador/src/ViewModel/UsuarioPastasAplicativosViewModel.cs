/*
 * Pairs a parent application with its child applications, the user's favourite and home lists, and
 * a user code.
 */
using System.Collections.Generic;

using Area.Comum.MetodosExtensao;
using Area.Comum.Enumeradores;
using Dominio.Autenticador.ObjetoValor;

namespace Area.Autenticador.ViewModel
{
    public class UsuarioPastasAplicativosViewModel
    {
        /// <summary>
        /// Aplicativos starts empty; AplicativosFavoritos and AplicativosHome stay null until
        /// assigned.
        /// </summary>
        public UsuarioPastasAplicativosViewModel(AplicativoViewModel aplicativo)
        {
            AplicativoPai = aplicativo;
            Aplicativos = new List<AplicativoViewModel>();
        }
        
        public AplicativoViewModel AplicativoPai { get; set; }
        
        public List<AplicativoViewModel> Aplicativos { get; set; }

        public List<AplicativoViewModel> AplicativosFavoritos { get; set; }
        
        public List<AplicativoViewModel> AplicativosHome { get; set; }

        public int CodigoUsuarioAutenticador { get; set; }
    }
}
