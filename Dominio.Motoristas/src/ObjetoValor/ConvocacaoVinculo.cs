/*
 * Groups one convocation, one alarm link and an Operacoes value in a single object.
 */
using Contexto.Motoristas.Entidades;

namespace Dominio.Motoristas.ObjetoValor
{
    public class  ConvocacaoVinculo
    {
        public ConvocacaoMotorista Convocacao { get; set; }
        public VinculoConvocacaoAlarme Vinculo { get; set; }
        public Operacoes Operacao { get; set; }
    }
}
