/*
 * Links a user to a vehicle within an operation, and carries the vehicle's identifier.
 */
using System;

namespace Contexto.VeiculosGenerico.Entidades
{
	[Serializable]
	public class VeiculosUsuario
	{
		public int CodigoVeiculo { get; set; }
		public int CodigoUsuario  { get; set; }
		public int CodigoOperacao { get; set; }
		public string IdentificadorVeiculo { get; set; }
	}
}
