/*
 * Command that carries only the code of a demand photo. The handler below uses that code to flip
 * the photo's report visibility.
 */
using InfraEstrutura.Geral;

namespace Dominio.DemandaTarefa.Comandos
{
    public class AlterarVisibilidadeFotoDemandaComando : Comando
    {
        public AlterarVisibilidadeFotoDemandaComando(int codigoFoto)
        {
            CodigoFoto = codigoFoto;
        }
        public int CodigoFoto { get; set; }
    }
}
