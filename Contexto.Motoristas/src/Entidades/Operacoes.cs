using System;

namespace Contexto.Motoristas.Entidades
{
    [Serializable]
    public class Operacoes
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int CodigoEmpresa { get; set; }

        /// <summary>
        /// Mapped as a fixed-length one-character column in OperacoesMap.
        /// </summary>
        public string Apagado { get; set; }
    }
}
