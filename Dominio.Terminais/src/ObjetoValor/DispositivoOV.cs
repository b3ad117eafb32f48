/*
 * Minimal device projection with code, description and identifier.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class DispositivoOV
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
    }
}
