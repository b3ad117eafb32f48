/*
 * User record: a name and Senha, an access level, a company code and an optional user-type code, a
 * second login and password pair, three string Visualiza flags, an email and a DateTime named
 * data.
 */
using System;

namespace Contexto.Controle.Entidades
{
    public class Usuario
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Senha { get; set; }
        public string Apagado { get; set; }
        public int NivelAcesso { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CodigoTipoUsuario { get; set; }
        public string UsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string VisualizaMsgSetores { get; set; }
        public string VisualizaMsgCHAT { get; set; }
        public string VisualizaAlarmesVeiculos { get; set; }
        public string Email { get; set; }
        public DateTime data { get; set; }
    }
}
