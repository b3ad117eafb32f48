/*
 * Extensions render a bool as "T"/"F" and divide integer coordinates by one million.
 */
using Dominio.Operacao.ObjetoValor;

namespace CyraVan.Conversor
{
	public static class Extenders
	{
		public static string ToBString(this bool valor)
		{
			return valor ? "T" : "F";
		}

		public static double ToLatLng(this int latLng)
		{
			return (double)latLng / 1000000;
		}
	}
}
