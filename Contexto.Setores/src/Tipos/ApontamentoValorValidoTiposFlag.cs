/*
 * Single member Coleta with implicit value 0, whose Description text is COL.
 */
using System.ComponentModel;

namespace Contexto.Setores.Tipos
{
	public enum ApontamentoValorValidoTiposFlag
	{
		[Description("COL")]
		Coleta
    }
}
