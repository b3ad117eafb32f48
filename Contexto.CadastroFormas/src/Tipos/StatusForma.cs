namespace Contexto.CadastroFormas.Tipos
{
	/// <summary>
	/// The values are explicit, so stored numbers keep their meaning. Renumbering or reusing a
	/// value would change the status of existing shapes.
	/// </summary>
	public enum StatusForma 
	{
		/// <summary>
		///  Representa que a forma está ativa no sistema, não sofre intervenção do 
		///  usuário.
		/// </summary>
		Ativa =0 , 
		/// <summary>
		///  Representa que a forma está ativa em edição no sistema, o usuário está 
		///  intervindo nessa informação.
		/// </summary>
		Edicao = 1, 
		/// <summary>
		///  Representa que a forma não está ativa no sistema, a forma foi encerrada.
		/// </summary>
		Finalizada=2,

    }
}
