/*
 * Extends the EventoLogin shape with NomeUsuario and Login/Logout times. All three DateTime fields
 * are non-nullable, so any left unset stay DateTime.MinValue.
 */
using Contexto.Comum.Tipos;
using System;

namespace Contexto.Comum.Entidades
{
    public class EventoLoginSumarizado
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        public string Url { get; set; }
        public DateTime DataEvento { get; set; }
        public DateTime Login { get; set; }
        public DateTime Logout { get; set; }
        public TiposLogicos Sumarizado { get; set; }
    }
}
