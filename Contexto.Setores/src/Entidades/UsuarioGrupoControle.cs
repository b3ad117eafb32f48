using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Vínculo do usuário a um grupo de controle (USUARIOS_GRUPOSCONTROLE).
    /// </summary>
    [Serializable]
    public class UsuarioGrupoControle
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoGrupoControle { get; set; }
    }
}
