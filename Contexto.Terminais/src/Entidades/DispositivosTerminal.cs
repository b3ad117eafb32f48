/*
 * Entity for a terminal device, tied to a company by CodigoEmpresa and to panels both through
 * PainelDispositivos join rows and through a direct Paineis collection.
 */
using System;
using System.Collections.Generic;
using Contexto.Terminais.Tipos;

namespace Contexto.Terminais.Entidades
{
    public class DispositivosTerminal
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int Ativo { get; set; }
        public TiposLogicos Apagado { get; set; }

        /// <summary>
        /// Each PainelDispositivos row links this device to one panel by CodigoDispositivo and
        /// CodigoPainel.
        /// </summary>
        public virtual ICollection<PainelDispositivos> PainelDispositivos { get; set; }
        public virtual ICollection<Paineis> Paineis { get; set; }

        public DateTime DataAtualizacaoStatus { get; set; }
    }
}
