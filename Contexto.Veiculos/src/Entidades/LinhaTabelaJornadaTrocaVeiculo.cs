using System;

namespace Contexto.Veiculos.Entidades
{
	/// <summary>
	/// Representa a linha tabela da jornada de troca de veículos
	/// </summary>
	[System.SerializableAttribute()]
	public class LinhaTabelaJornadaTrocaVeiculo
	{
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public Int32 Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define Segunda
		/// </summary>
		public string Segunda
		{ get; set; }

		/// <summary>
		///  Obtém ou define Terca
		/// </summary>
		public string Terca
		{ get; set; }

		/// <summary>
		///  Obtém ou define Quarta
		/// </summary>
		public string Quarta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Quinta
		/// </summary>
		public string Quinta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Sexta
		/// </summary>
		public string Sexta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Sabado
		/// </summary>
		public string Sabado
		{ get; set; }

		/// <summary>
		///  Obtém ou define Domingo
		/// </summary>
		public string Domingo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoLinha
		/// </summary>
		public Int32 CodigoLinha
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoGrupo
		/// </summary>
		public Int32 CodigoGrupo
		{ get; set; }

		/// <summary>
		/// IdentificadorLinha
		/// </summary>
		public string IdentificadorLinha
		{ get; set; }

		/// <summary>
		/// IdentificadorTabela
		/// </summary>
		public string IdentificadorTabela
		{ get; set; }

		/// <summary>
		/// IdentificadorJornada
		/// </summary>
		public string IdentificadorJornada
		{ get; set; }

		/// <summary>
		/// DescricaoLinha
		/// </summary>
		public string DescricaoLinha
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Segunda
		/// </summary>
		public Int32? CodigoVeiculoSegunda
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Terca
		/// </summary>
		public Int32? CodigoVeiculoTerca
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Quarta
		/// </summary>
		public Int32? CodigoVeiculoQuarta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Quinta
		/// </summary>
		public Int32? CodigoVeiculoQuinta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Sexta
		/// </summary>
		public Int32? CodigoVeiculoSexta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Sabado
		/// </summary>
		public Int32? CodigoVeiculoSabado
		{ get; set; }

		/// <summary>
		///  Obtém ou define Codigo do veiculo Domingo
		/// </summary>
		public Int32? CodigoVeiculoDomingo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoUsuario
		/// </summary>
		public Int32 CodigoUsuario
		{ get; set; }

		/// <summary>
		/// Horario de inicio da jornada
		/// </summary>
		public string HoraInicioJornada
		{ get; set; }

		/// <summary>
		/// Horario de fim da jornada
		/// </summary>
		public string HoraFimJornada
		{ get; set; }

		#region Referências

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoSegunda
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoTerca
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoQuarta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoQuinta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoSexta
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoSabado
		{ get; set; }

		/// <summary>
		///  Obtém ou define Veiculo
		/// </summary>
		public virtual Veiculo VeiculoDomingo
		{ get; set; }
		#endregion
	}
}
