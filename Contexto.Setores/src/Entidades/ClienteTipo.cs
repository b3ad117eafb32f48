using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Tipo de cliente, com as cores e o ícone de exibição (CLIENTES_TIPOS).
    /// </summary>
    [Serializable]
    public class ClienteTipo
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public int CodigoEmpresa { get; set; }
        public int? CorPonto { get; set; }
        public int? CorFonte { get; set; }
        public byte[] Icone { get; set; }
    }
}
