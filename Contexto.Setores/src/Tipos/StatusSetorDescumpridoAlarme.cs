/*
 * Encerrado is an alias with Finalizado's value 2 and Description, so the two are
 * indistinguishable.
 */
using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
    public enum StatusSetorDescumpridoAlarme
	{
		[Description("P")]
		Pendente = 1,

		[Description("F")]
		Finalizado = 2,

		[Description("D")]
		Deletado = 3,

		[Description("F")]
		Encerrado = Finalizado
	}
}
