/*
 * Bus record keyed by Codigo, with a nested FcvProximoEnlace that carries only a Codigo.
 */
namespace Dominio.Terminais.ObjetoValor.NewTerminal
{
    public class FcvBus
    {
        public int Codigo { get; set; }
        
        public FcvProximoEnlace ProximoEnlace { get; set; }
    }

    public class FcvProximoEnlace
    {
        public int Codigo { get; set; }
    }
}
