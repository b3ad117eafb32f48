/*
 * Maps a status number to display text through a static dictionary that the static constructor
 * fills once. Any key other than 1 or 2, such as 0, yields "Inativo".
 */
using System;
using System.Collections.Generic;

namespace Dominio.Terminais.Enumeradores
{
    public class StatusDispositivoEdicao
    {
        private static Dictionary<int, string> Enum;

        static StatusDispositivoEdicao()
        {
            Enum = new Dictionary<int, string>();
            Enum.Add(1, "Ativo");
            Enum.Add(2, "Sem Comunicação"); 
        }

        public static string GetValue(int i)
        {
            return (Enum.ContainsKey(i) ? Enum[i] : "Inativo");
        }
    }
}
