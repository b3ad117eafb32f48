/*
 * Serializable value object that places a bus stop on a route link: the link code, an optional
 * distance and percentage along it, a description, a sequence and the owning LinhaEnlace.
 */
using Contexto.Operacao.Entidades;
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class LinhaEnlacePontoOnibusOP
    {
        public int Codigo { set; get; }
        public int CodigoEnlace { set; get; }
        public int? CodigoGrupoEntidade { set; get; }
        public double? DistanciaPercentual { set; get; }
        public int? Distancia { set; get; }
        public string Descricao { set; get; }
        public LinhaEnlace LinhaEnlace { set; get; }
        public int? Sequencia { set; get; }
    }
}
