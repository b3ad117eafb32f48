using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhasTabelasMinMotorista
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Carries only the table-row code, with no navigation to LinhaTabela.
        /// </summary>
        public int CodigoLinhaTabela { get; set; }
    }
}
