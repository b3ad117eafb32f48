using System;

namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// One row per line, table and journey, with a column set for each weekday: a text field, a
	/// nullable vehicle code and a Veiculo reference. A change to one day has to be repeated for
	/// all seven, and Veiculo holds a matching inverse collection per day.
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaTabelaJornadaTrocaVeiculo
	{
		public Int32 Codigo
		{ get; set; }

		public string Segunda
		{ get; set; }

		public string Terca
		{ get; set; }

		public string Quarta
		{ get; set; }

		public string Quinta
		{ get; set; }

		public string Sexta
		{ get; set; }

		public string Sabado
		{ get; set; }

		public string Domingo
		{ get; set; }

		public Int32 CodigoLinha
		{ get; set; }

		public Int32 CodigoGrupo
		{ get; set; }

		public string IdentificadorLinha
		{ get; set; }

		public string IdentificadorTabela
		{ get; set; }

		public string IdentificadorJornada
		{ get; set; }

		public string DescricaoLinha
		{ get; set; }

		/// <summary>
		/// Nullable, so any weekday may carry no vehicle code.
		/// </summary>
		public Int32? CodigoVeiculoSegunda
		{ get; set; }

		public Int32? CodigoVeiculoTerca
		{ get; set; }

		public Int32? CodigoVeiculoQuarta
		{ get; set; }

		public Int32? CodigoVeiculoQuinta
		{ get; set; }

		public Int32? CodigoVeiculoSexta
		{ get; set; }

		public Int32? CodigoVeiculoSabado
		{ get; set; }

		public Int32? CodigoVeiculoDomingo
		{ get; set; }

		public Int32 CodigoUsuario
		{ get; set; }

		public string HoraInicioJornada
		{ get; set; }

		public string HoraFimJornada
		{ get; set; }

		#region Referências

		public virtual Veiculo VeiculoSegunda
		{ get; set; }

		public virtual Veiculo VeiculoTerca
		{ get; set; }

		public virtual Veiculo VeiculoQuarta
		{ get; set; }

		public virtual Veiculo VeiculoQuinta
		{ get; set; }

		public virtual Veiculo VeiculoSexta
		{ get; set; }

		public virtual Veiculo VeiculoSabado
		{ get; set; }

		public virtual Veiculo VeiculoDomingo
		{ get; set; }
		#endregion
	}
}
