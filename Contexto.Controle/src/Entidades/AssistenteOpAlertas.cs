/*
 * Data record for an alert: a description, two TiposLogicos flags, a TiposIcones icon, an
 * insertion time and the owning company code, with no behavior.
 */
using System;
using Contexto.Controle.Enum;
using InfraEstrutura.Enumeradores;

namespace Contexto.Controle.Entidades
{
    public class AssistenteOpAlertas
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }        
        public TiposLogicos Critico { get; set; }
        public TiposIcones Icone { get; set; }
        public TiposLogicos Apagado { get; set; }
        public DateTime DataInsercao { get; set; }
        public int CodigoEmpresa { get; set; }
    }
}
