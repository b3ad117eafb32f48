/*
 * Command carrying a single value, CodigoSetorRealizado, set by its constructor.
 */
namespace Dominio.Setores.Especificacao.Comandos
{
    public class HomologarRDComando : InfraEstrutura.Geral.Comando
    {
        public int CodigoSetorRealizado { get; set; }

        public HomologarRDComando(int codigoSetorRealizado)
        {
            CodigoSetorRealizado = codigoSetorRealizado;
        }
    }
}
