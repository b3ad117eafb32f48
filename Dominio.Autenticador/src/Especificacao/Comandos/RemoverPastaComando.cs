/*
 * Carries the folder code, stored in a property named Codigo.
 */
using InfraEstrutura.Geral;
using Dominio.Autenticador.ObjetoValor;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    public class RemoverPastaComando : Comando
    {
        public RemoverPastaComando(int codigoPasta)
        {
            Codigo = codigoPasta;
        }
        public int Codigo { get; set; }
    }
}
