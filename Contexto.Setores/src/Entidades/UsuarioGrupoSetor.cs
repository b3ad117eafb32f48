using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Vínculo do usuário a um grupo de setores (USUARIOS_GRUPOS_SETOR).
    /// </summary>
    [Serializable]
    public class UsuarioGrupoSetor
    {
        public int Codigo { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoGrupo { get; set; }
    }
}
