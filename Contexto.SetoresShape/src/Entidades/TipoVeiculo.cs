using System.Collections.Generic;

namespace Contexto.SetoresShape.Entidades
{
    /// <summary>
    /// Vehicle type of a company; the icons are raw image bytes and IgnorarTempoParado is a "T"/"F"
    /// flag.
    /// </summary>
    public class TipoVeiculo
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public byte[] Icone { get; set; }
        public byte[] IconeDeslocamento { get; set; }
        public byte[] IconeParado { get; set; }
        public int? Categoria { get; set; }
        public string IgnorarTempoParado { get; set; }

        public virtual ICollection<Veiculo> Veiculos { get; set; }
    }
}
