namespace Dominio.EditorRD.Enumeradores
{
	public enum TipoOrigem
	{
		Automatica = 1,
		Manual = 2,
		/// <summary>
		/// Value 9 (Default) is set apart from the real origins 1 to 3.
		/// </summary>
		AutomaticaEditada = 3,
		Default = 9,
		Todos = Default,
	}
}
