using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class LinhaMotorista
    {
        public int Codigo { get; set; }
        public int CodigoLinhasTabela { get; set; }
        public string Matricula { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Same shape as LinhaCobrador: an unset Entrada or Saida is DateTime.MinValue, never null.
        /// </summary>
        public DateTime Entrada { get; set; }
        public DateTime Saida { get; set; }

        public virtual LinhaTabela LinhaTabelaMotorista { get; set; }
    }
}
