/*
 * Builds a device identifier by prefixing the device code with three random lowercase letters, so
 * code 42 might become "qxe42".
 */
using System;
using System.Linq;
using System.Text;

namespace Dominio.Terminais.Helpers
{
    public static class HelperDispositivo
    {
        private const string caracteresValidos = "abcdefghijklmnopqrstuvwxyz";
        public static string GeradorIdentificador(int codigoDispositivo)
        {
            string Identificador = string.Empty;
            string letras = LetrasAleatorias(3);
            Identificador = letras + codigoDispositivo.ToString();
            return Identificador;
        }

        static string LetrasAleatorias(int tamanho)
        {
            System.Text.StringBuilder identificador = new System.Text.StringBuilder(tamanho);
            int numeroValidoMax = caracteresValidos.Length;
            Random aleatoriza = new Random(DateTime.Now.Millisecond);
            for (int i = 0; i < tamanho; i++)
                identificador.Append(caracteresValidos[aleatoriza.Next(0, numeroValidoMax)]);
            return identificador.ToString();
        }

    }
}
