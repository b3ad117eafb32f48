/*
 * Plain record of a user reaching a Url at DataEvento. Sumarizado is a TiposLogicos marker.
 */
using Contexto.Comum.Tipos;
using System;

namespace Contexto.Comum.Entidades
{
    public class EventoLogin
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string Url { get; set; }
        public DateTime DataEvento { get; set; }
        public TiposLogicos Sumarizado { get; set; }
    }
}
