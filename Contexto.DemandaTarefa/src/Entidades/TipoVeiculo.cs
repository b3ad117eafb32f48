/*
 * Describes a company's vehicle type with three icons as byte arrays and an optional integer
 * category; its Empresa and Veiculos are not virtual, unlike most navigations here.
 */
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class TipoVeiculo
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public Empresa Empresa { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
        public byte[] Icone { get; set; }
        public byte[] IconeParado { get; set; }
        public byte[] IconeDeslocamento { get; set; }
        public int? Categoria { get; set; }
        public ICollection<Veiculo> Veiculos { get; set; }
    }
}
