/*
 * Display panel entity for a company. It holds its serial config text and its location code and
 * description, with navigation collections to devices, device join rows, templates and lines.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Terminais.Tipos;

namespace Contexto.Terminais.Entidades
{
    public class Paineis
    {
        public int Codigo { get; set; }
        public string ConfigSerial { get; set; }
        public int CodigoEmpresa { get; set; }
        public string CodigoLocal { get; set; }
        public string DescricaoLocal { get; set; }        
        public TiposLogicos Apagado { get; set; }

        public virtual ICollection<PainelDispositivos> PainelDispositivos { get; set; }
        public virtual ICollection<DispositivosTerminal> Dispositivos { get; set; }
        public virtual ICollection<PainelTemplate> PainelTemplate { get; set; }
        public virtual ICollection<PainelLinha> PainelLinha { get; set; }

        /// <summary>
        /// NotMapped, so CodigoPainelInstalado is never read from or written to storage and must be
        /// set in code after loading.
        /// </summary>
        [NotMapped]
        public int CodigoPainelInstalado { get; set; }
    }
}
