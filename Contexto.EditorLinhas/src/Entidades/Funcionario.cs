using System;

namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// Base for LinhaCobrador and LinhaMotorista. Entrada and Saida are not nullable, so unset
	/// values read as DateTime.MinValue.
	/// </summary>
	[System.SerializableAttribute()]
	public class Funcionario
	{
		#region Propriedades
		
		public string Matricula
		{ get; set; }
		
		public string Descricao
		{ get; set; }
		
		public DateTime Entrada
		{ get; set; }
		
		public DateTime Saida
		{ get; set; }

		#endregion
	} // Fim da classe Funcionario
}
