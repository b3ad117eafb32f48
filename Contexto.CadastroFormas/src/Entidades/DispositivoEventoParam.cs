/*
 * Names one parameter of a device event at an ordinal position, with a deletion flag and the
 * owning device event's code.
 */
namespace Contexto.CadastroFormas.Entidades
{
    using System;

    [Serializable()]
    public class DispositivoEventoParam
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public int Posicao { get; set; }
        public int CodigoDispositivoEventos { get; set; }

        public virtual DispositivosEventos DispositivoEvento { get; set; }
    }
}
