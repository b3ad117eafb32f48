/*
 * Names fixed integer flag codes from 9 to 24.
 */
namespace Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor
{
    public enum FlagValorValido
    {
	  Logout = 9,
	  RequisitarAtividade = 10,
	  FinalizarSetor = 11,
	  IniciarColeta = 12 ,
	  FinalizarColeta = 13,
	  InicioRefeicao = 14,
	  FimRefeicao = 15,
	  SosInicio = 16,
	  SosFim = 17,
  	  /// <summary>
  	  /// Codes 18 and 21 have no member, so Enum.IsDefined returns false for them.
  	  /// </summary>
  	  Acionamento = 19,
	  Desacionamento = 20,
	  Descarga = 22,
	  ParadaInicio = 23,
	  ParadaFim = 24
    }
}
