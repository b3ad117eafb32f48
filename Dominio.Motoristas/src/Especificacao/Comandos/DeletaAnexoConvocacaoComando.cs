/*
 * Carries only the code used to find the attachment records that the matching handler deletes.
 */
using InfraEstrutura.Geral;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class DeletaAnexoConvocacaoComando : Comando
    {
        public DeletaAnexoConvocacaoComando(int codigo)
        {
            Codigo = codigo;
        }

        public int Codigo { get; set; }
    }
}
