namespace Contexto.EditorLinhas.Entidades
{
	/// <summary>
	/// Holds the sensor status values of one device, linked through CodigoDispositivo.
	/// </summary>
	[System.SerializableAttribute()]
	public class DispositivoStatusSensores
	{
		#region Propriedades

		public int Codigo
		{ get; set; }

		public int CodigoDispositivo
		{ get; set; }

		public string StatusSensor1
		{ get; set; }

		public string StatusSensor2
		{ get; set; }

		public string StatusSensor3
		{ get; set; }

		public string StatusSensorMovimento
		{ get; set; }
		#endregion
		#region Referências

		/// <summary>
		/// This property is not virtual, so it is not lazy-loaded.
		/// </summary>
		public Dispositivos Dispositivo
		{ get; set; }
		#endregion
	} // Fim da classe DispositivoStatusSensores
}
