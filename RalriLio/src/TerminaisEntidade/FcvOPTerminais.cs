namespace RalriLio.TerminaisEntidade
{
    using System.Collections.Generic;
    using Dominio.Operacao.Enumeradores;

    public class FcvOPTerminais : FcvTerminais
    {
        /// <summary>
        /// True only when all three hold: status Invalida, state Posicionado, and
        /// CodigoEnlaceVigente zero.
        /// </summary>
        public bool FcvInvalida()
        {
            if (this.Status == StatusFCV.Invalida && this.EstadoAtiva == EstadosFCVAtiva.Posicionado && this.CodigoEnlaceVigente == 0)
            {
                return true;
            }

            return false;
        }

        public FcvOPTerminais Clone()
        {
            // Shallow copy: collections and linked objects such as TerminaisTR, EnlaceAtual,
            // PosicaoAtual and CodigosTerminaisTR stay shared with the original, so changing them
            // through the clone changes the source too.
            return (FcvOPTerminais)MemberwiseClone();  
        }
        
        /// <summary>
        /// Codigos dos Terminais de Transbordos que estão na Rota do Fcv.
        /// <para>Se FCV não passa por Terminal de Transbordo, esta lista é <see cref="NULL"/></para>
        /// </summary>
        public ICollection<LinhaTerminalOPTerminais> TerminaisTR { get; set; }
        /// <summary>
        /// Zero is read by FcvInvalida as having no current link.
        /// </summary>
        public int CodigoEnlaceVigente { get; set; }
        public LinhaTerminalOPTerminais EnlaceAtual { get; set; }
        public LinhaTerminalOPTerminais ProximoEnlace { get; set; }
        public PosicaoOPTerminais PosicaoAtual { get; set; }
        public List<int> CodigosTerminaisTR { get; set; }

        /// <summary>
        /// <see cref="TRUE"/> Fcv está dentro de um terminal.
        /// <see cref="FALSE"/> Fcv está fora de terminal.
        /// </summary>
        public bool DentroTerminal { get; set; }
        public bool PainelInfoDentroTerminal { get; set; }
        public StatusFCV Status { get; set; }
        public EstadosFCVAtiva EstadoAtiva { get; set; }
        public string IdentificadorTerminal { get; set; }
        public string Plataforma { get; set; }
    }
}
