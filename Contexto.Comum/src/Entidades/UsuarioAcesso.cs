/*
 * Plain record of one user access, with non-nullable login and logout times, so an unset logout
 * stays DateTime.MinValue.
 */
using System;

namespace Contexto.Comum.Entidades
{
    public class UsuarioAcesso
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataHoraLogin { get; set; }
        public DateTime DataHoraLogout { get; set; }
        public string Minerado { get; set; }
        public int OrigemEventoLogin { get; set; }
    }
}
