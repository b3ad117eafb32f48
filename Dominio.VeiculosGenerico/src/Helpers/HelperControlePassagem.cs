/*
 * Keeps an in-memory collection of vehicle passages so callers can ask whether one with the same
 * latitude, longitude, vehicle code and timestamp was already recorded; Add appends batches while
 * JaRegistrada scans for a match.
 */
using Dominio.VeiculosGenerico.ObjetoValor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.VeiculosGenerico.Helpers
{
    public class HelperControlePassagem
    {
        private ConcurrentBag<HistoricoPassagem> passagensHistoricos = new ConcurrentBag<HistoricoPassagem>();
        private bool adicionando = false;

        public bool JaRegistrada(int Latitude, int Longitude, int CodigoVeiculo, DateTime DataHora)
        {
            bool retorno;

            // The bag's lock is taken only while Add has raised adicionando; otherwise the scan
            // runs without locking.
            if (adicionando)
            {
                lock (passagensHistoricos)
                {
                    retorno = passagensHistoricos.Any(z => z.Latitude == Latitude && z.Longitude == Longitude && z.CodigoVeiculo == CodigoVeiculo && z.DataHora == DataHora);
                }
            }
            else
            {
                // A match needs all four values equal; DateTime equality compares ticks, so Kind
                // plays no part.
                retorno = passagensHistoricos.Any(z => z.Latitude == Latitude && z.Longitude == Longitude && z.CodigoVeiculo == CodigoVeiculo && z.DataHora == DataHora);
            }

            return retorno;
        }

        public void Add(List<HistoricoPassagem> historicos)
        {
            lock (passagensHistoricos)
            {
				adicionando = true;
				// Each item is added through PLINQ, and the bag accepts duplicates.
				historicos.AsParallel().ForAll(x => passagensHistoricos.Add(x));
            }

            adicionando = false;
        }
    }
}
