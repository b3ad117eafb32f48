/*
 * Serializable parameter of a device event, with a description, a position, the event code and a
 * virtual navigation to its DispositivosEventos.
 */
using System;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class DispositivoEventoParam
    {
        public virtual DispositivosEventos DispositivoEvento { get; set; }

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public int Posicao { get; set; }
        public int CodigoDispositivoEventos { get; set; }
    }
}
