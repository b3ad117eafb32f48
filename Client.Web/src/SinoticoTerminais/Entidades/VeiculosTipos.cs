/*
 * Vehicle-type record with company code, description, three icon byte arrays and an optional,
 * nullable Categoria.
 */
namespace SinoticoTerminais.Entidades
{
    public class VeiculosTipos
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public byte[] Icone { get; set; }
        public byte[] IconeParado { get; set; }
        public byte[] IconeDeslocamento { get; set; }
        public int? Categoria { get; set; }

    }
}
