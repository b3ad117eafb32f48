/*
 * Keeps an in-memory collection of vehicle passage records and answers whether a record with the
 * same coordinates, vehicle code and timestamp is already held. Add fills the collection under a
 * lock, and JaRegistrada queries it, waiting on that lock only while an insert is flagged as
 * running.
 */
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Veiculos.Helpers
{
    public class HelperControlePassagem
    {
        private ConcurrentBag<HistoricoPassagem> passagensHistoricos = new ConcurrentBag<HistoricoPassagem>();

        /// <summary>
        /// Set by Add while it holds the lock, and read by JaRegistrada to decide whether to wait
        /// for that lock before searching.
        /// </summary>
        private bool adicionando = false;

        public bool JaRegistrada(int Latitude, int Longitude, int CodigoVeiculo, DateTime DataHora)
        {
            if (adicionando)
            {
                lock (passagensHistoricos)
                {
                    // A match needs all four values equal, and the timestamps must be exactly the
                    // same DateTime value.
                    return passagensHistoricos.Any(z => z.Latitude == Latitude && z.Longitude == Longitude && z.CodigoVeiculo == CodigoVeiculo && z.DataHora == DataHora);
                }
            }
            else
                return passagensHistoricos.Any(z => z.Latitude == Latitude && z.Longitude == Longitude && z.CodigoVeiculo == CodigoVeiculo && z.DataHora == DataHora);
        }

        public void Add(List<HistoricoPassagem> historicos)
        {
            lock (passagensHistoricos)
            {
                adicionando = true;

                // Records are inserted from parallel threads, which ConcurrentBag supports through
                // concurrent Add calls.
                historicos.AsParallel().ForAll(x => passagensHistoricos.Add(x));
            }

            adicionando = false;
        }
    }
}
