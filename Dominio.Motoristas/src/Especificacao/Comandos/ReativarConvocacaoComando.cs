/*
 * Carries what is needed to reactivate a driver summons: its code, the acting user, the driver's
 * code, notes and action taken.
 */
using InfraEstrutura.Geral;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class ReativarConvocacaoComando : Comando
    {
        public int CodigoConvocacao { get; set; }

        public int CodigoUsuario { get; set; }

        public string CodigoMotorista { get; set; }

        public string Observacao { get; set; }

        public string ProvidenciaTomada { get; set; }

        /// <summary>
        /// Parameter codigo fills CodigoConvocacao; the driver code is kept as a string, unlike the
        /// two integer codes.
        /// </summary>
        public ReativarConvocacaoComando(int codigo, int codigoUsuario, string codigoMotorista, string observacao, string providenciaTomada)
        {
            CodigoConvocacao = codigo;
            CodigoUsuario = codigoUsuario;
            CodigoMotorista = codigoMotorista;
            Observacao = observacao;
            ProvidenciaTomada = providenciaTomada;
        }

    }

}
