/*
 * Turns a panel status number into display text from a static table filled once in the static
 * constructor. Only 1 and 2 have entries; every other number, such as 3, returns "Inativo".
 */
using System;
using System.Collections.Generic;

namespace Dominio.Terminais.Enumeradores
{
    public class StatusPainelAdministrativo
    {
        private static Dictionary<int, string> Enum;

        static StatusPainelAdministrativo()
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
