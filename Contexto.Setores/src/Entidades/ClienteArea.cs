using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Vínculo do cliente a um macro setor ou a um setor (CLIENTES_AREAS).
    /// </summary>
    [Serializable]
    public class ClienteArea
    {
        public int Codigo { get; set; }
        public int CodigoCliente { get; set; }
        public int? CodigoMacroSetor { get; set; }
        public int? CodigoSetor { get; set; }
        public string Apagado { get; set; }
    }
}
