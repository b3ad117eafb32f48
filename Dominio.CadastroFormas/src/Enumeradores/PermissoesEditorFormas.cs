namespace Dominio.CadastroFormas.Enumeradores
{
    /// <summary>
    /// Permission codes for the shape editor.
    /// </summary>
    public enum PermissoesEditorFormas
    {
        /// <summary>
        /// Permite ter visão do aplicativo EditorFormasLeaflet.
        /// </summary>
        PermiteEditarFormas = 1006
    }
}
