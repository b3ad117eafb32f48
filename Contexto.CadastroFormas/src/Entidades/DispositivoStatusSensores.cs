namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Entidade que representa o status dos sensores de um dispositivo
	/// </summary>
	[System.SerializableAttribute()]
	public class DispositivoStatusSensores
	{
		#region Propriedades

		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoDispositivo
		/// </summary>
		public int CodigoDispositivo
		{ get; set; }

		/// <summary>
		///  Obtém ou define StatusSensor1
		/// </summary>
		public string StatusSensor1
		{ get; set; }

		/// <summary>
		///  Obtém ou define StatusSensor2
		/// </summary>
		public string StatusSensor2
		{ get; set; }

		/// <summary>
		///  Obtém ou define StatusSensor3
		/// </summary>
		public string StatusSensor3
		{ get; set; }

		/// <summary>
		///  Obtém ou define StatusSensorMovimento
		/// </summary>
		public string StatusSensorMovimento
		{ get; set; }
		#endregion
		#region Referências

		/// <summary>
		///  Obtém ou define Dispositivo
		/// </summary>
		public Dispositivos Dispositivo
		{ get; set; }
		#endregion
	} // Fim da classe DispositivoStatusSensores
}
