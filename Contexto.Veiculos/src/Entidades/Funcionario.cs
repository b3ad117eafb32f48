using System;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Entidade utilizada para representar o funcionario, que comporta tanto motorista, como o cobrador
	/// </summary>
	[System.SerializableAttribute()]
	public class Funcionario
	{
		#region Propriedades
		
		/// <summary>
		/// Matrícula do funcionario
		/// </summary>
		public string Matricula
		{ get; set; }
		
		/// <summary>
		/// Nome do Funcionario
		/// </summary>
		public string Descricao
		{ get; set; }
		
		/// <summary>
		/// Entrada do motorista ou cobrador
		/// </summary>
		public DateTime Entrada
		{ get; set; }
		
		/// <summary>
		/// Saída do motorista ou cobrador
		/// </summary>
		public DateTime Saida
		{ get; set; }

		#endregion
	} // Fim da classe Funcionario
}
