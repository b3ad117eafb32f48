/*
 * Records one property's name with its previous and current values.
 */
namespace InfraEstrutura.ObjetoValor
{
    public class PropertyDifference
    {
        public string PropertyName { get; set; }
        public object OldValue { get; set; }
        public object ActualValue { get; set; }
    } 
}
