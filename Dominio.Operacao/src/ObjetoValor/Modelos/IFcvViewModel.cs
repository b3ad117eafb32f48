/*
 * Wraps an FcvOP for display, exposing its current link and that link's nonconformity flag. It
 * also offers settable extra-information text and button fields.
 */
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;

namespace Dominio.Operacao.ObjetoValor.Modelos
{
    public class IFcvViewModel
    {
        protected FcvOP ComumFcv { get; private set; }

        public IFcvViewModel(FcvOP fcv)
        {
            ComumFcv = fcv;
        }
    
        /// <summary>
        /// Reads go straight to the wrapped FcvOP, so a null fcv fails only when these properties
        /// are read.
        /// </summary>
        public bool InconformidadeEnlaceAtual
        {
            get { return ComumFcv.InconformidadeEnlaceAtual; }
        }

        public LinhaTerminalOP EnlaceAtual
        {
            get { return ComumFcv.EnlaceAtual; }
        }

        public bool ExibirInformacoesExtras
        {
            get
            {
                // Always false, whatever InformacoesExtras holds.
                return false;
            }
        }



        public string InformacoesExtras
        {
            get;
            set;
        }

        public int BtnInformacoesExtras
        {
            get;
            set;
        }
    }
}
