/*
 * Command for a new demand sent from mobile: a ResumoDemanda plus the user code, the company code,
 * and the inspector's name and email.
 */
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class SalvarNovaDemandaMobileComando : Comando
    {
        public ResumoDemanda Demanda { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoEmpresa { get; set; }
        public string NomeFiscal { get; set; }
        public string EmailFiscal { get; set; }

        /// <summary>
        /// The parameterless form leaves Demanda, NomeFiscal and EmailFiscal null and both codes 0
        /// until they are set.
        /// </summary>
        public SalvarNovaDemandaMobileComando()
        {
        }

        public SalvarNovaDemandaMobileComando(ResumoDemanda demanda, int codigoUsuario, int codigoEmpresa, string nomeFiscal, string emailFiscal)
        {
            Demanda = demanda;
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
            NomeFiscal = nomeFiscal;
            EmailFiscal = emailFiscal;
        }
        
    }
}
