namespace Contexto.EditorLinhas.Entidades
{
    using System;

    [Serializable()]
    public class DispositivoEventoParam
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// Posicao is a plain int, so an unset position reads as 0.
        /// </summary>
        public int Posicao { get; set; }
        public int CodigoDispositivoEventos { get; set; }

        public virtual DispositivosEventos DispositivoEvento { get; set; }
    }
}
