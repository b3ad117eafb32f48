/*
 * Compares two objects of the same type property by property through reflection and lists the
 * simple-valued properties whose values differ, keeping the property and both values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace InfraEstrutura.Utils
{
    public class PropertyDiff
    {
        public PropertyInfo Property { get; set; }
        public object Value1 { get; set; } // de prop1 ou 1o. objeto
        public object Value2 { get; set; } // de prop2 ou 2o. objeto

        public static List<PropertyDiff> GetList<T>(T object1, T object2) {
            // typeof(T) is the static type, so properties declared only on a subclass of T are not
            // compared.
            PropertyInfo[] propriedades = typeof(T).GetProperties();
            List<PropertyDiff> diferencas = new List<PropertyDiff>();
            foreach (var propriedade in propriedades)
            {
                Type tipoDaPropriedade = propriedade.PropertyType;
                // Only primitives, string and DateTime are compared; decimal, enums, nullables and
                // other reference types are skipped, since none of them counts as primitive.
                if (tipoDaPropriedade.IsPrimitive ||
                    tipoDaPropriedade.Equals(typeof(string)) ||
                    tipoDaPropriedade.Equals(typeof(DateTime)))
                {
                    // Values come back boxed, so the Equals below compares by value: 3 and 4
                    // differ, while two equal strings do not.
                    object valorProp1 = propriedade.GetValue(object1);
                    object valorProp2 = propriedade.GetValue(object2);
                    // A pair where either side is null is not reported, so a change from null to
                    // "x" does not appear in the list.
                    if (valorProp1 != null && valorProp2 != null &&
                        !valorProp1.Equals(valorProp2))
                    {
                        diferencas.Add(new PropertyDiff(){
                                      Property = propriedade,
                                      Value1 = valorProp1,
                                      Value2 = valorProp2});
                    }
                }
            }
            return diferencas;
        }
    }
}
