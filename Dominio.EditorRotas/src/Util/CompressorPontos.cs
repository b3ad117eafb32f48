using System;
using System.Collections.Generic;
using System.Linq;
using ContextoEditorRotas = Contexto.EditorRotas.DB.ContextoEditorRotas;
using AutoMapper;
using Aplicacao.Geral.MapProfile;
using InfraEstrutura.Geral;
using Contratos = Dominio.EditorRotas.Contratos.Dados;
using ServicoContratosDados = Dominio.EditorRotas.Servicos.Dados;
using Dominio.EditorRotas.ObjetoValor;

namespace Dominio.EditorRotas.Util
{
    /// <summary>
    /// Thins a route's points by keeping only those where the heading changes by more than a given
    /// angle.
    /// </summary>
    public static class CompressorPontos
    {

        /// <summary>
        /// Heading from ponto2 to ponto1 in degrees, in the range -180 to 180. Latitude runs along
        /// the y axis and longitude along the x axis. Throws if either coordinate is null.
        /// </summary>
        public static double GetAngulo(PontosRota ponto1, PontosRota ponto2)
        {

            return (Math.Atan2(ponto1.Latitude.Value - ponto2.Latitude.Value,
                ponto1.Longitude.Value - ponto2.Longitude.Value) * 180.0) / Math.PI;
        }
        
        /// <summary>
        /// A point is kept only when the heading from the last kept point to it differs from its
        /// onward heading by more than toleranciaAngulacao degrees. The first and last points are
        /// always kept. Example: last kept point (0,0), point (0,1), next point (1,1): the headings
        /// are 180 and -90, a wrapped difference of 90, so the point is kept for smaller tolerances.
        /// </summary>
        public static IEnumerable<PontosRota> ComprimirPontos(this IEnumerable<PontosRota> pontosRota, double toleranciaAngulacao)
        {
            //Se for menor que 10 pontos nem perde tempo
            if (pontosRota.Count() < 10) return pontosRota;

            // Inputs of fewer than 10 points are returned as the same sequence, not as a copy.
            List<PontosRota> pontosComprimidos = new List<PontosRota>();

            //pega o ponto inicial
            PontosRota pontoInicial = pontosRota.ElementAt(0);
            pontosComprimidos.Add(pontoInicial);

            double anguloInicial;
            //percorre os pontos restantes calculando os ângulos
            for (int i = 1; i < pontosRota.Count(); i++)
            {
                //se for o ultimo ponto sempre grava
                if(i == pontosRota.Count() - 1)
                {
                    pontosComprimidos.Add(pontosRota.ElementAt(i));
                    continue;
                }

                anguloInicial = GetAngulo(pontoInicial, pontosRota.ElementAt(i));
                double anguloFinal = GetAngulo(pontosRota.ElementAt(i), pontosRota.ElementAt(i + 1));

                // The difference is taken as an absolute value wrapped into the range 0 to 180
                // degrees.
                double diferencaAngulo = Math.Abs(anguloInicial - anguloFinal);
                if (diferencaAngulo > 180.0) diferencaAngulo = 360.0 - diferencaAngulo;
                if (diferencaAngulo > toleranciaAngulacao)
                {
                    pontosComprimidos.Add(pontosRota.ElementAt(i));
                    // Later headings are measured from this newly kept point, so small turns build
                    // up until one crosses the tolerance.
                    pontoInicial = pontosRota.ElementAt(i);
                }
            }
            return pontosComprimidos;
        }
    }
}
