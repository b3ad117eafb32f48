/*
 * Carries only the code of the application to remove.
 */
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    
    public class RemoverAplicativoComando : Comando
    {
        public RemoverAplicativoComando(int codigoAplicativo)
        {
            CodigoAplicativo = codigoAplicativo;
        }

        public int CodigoAplicativo { get; set; }
    }
}
