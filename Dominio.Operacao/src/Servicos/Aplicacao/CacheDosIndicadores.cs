/*
 * Keeps one shared set of integer code lists for indicator categories, reached through the lazily
 * created Instance. ComAtraso, NaoExecutadas and NaoIniciadas each have add, count, remove and
 * clear methods, and each list's methods lock on that list's own static object, so the three
 * categories never wait on each other. A list is created on its first add, and the count, remove
 * and clear methods treat a null list as empty. The other lists are plain properties with no
 * locking.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Operacao.Servicos.Aplicacao
{
    public class CacheDosIndicadores
    {
        private static readonly object blockComAtraso = new object();
        private static readonly object blockNaoExecutadas = new object();
        private static readonly object blockNaoiniciadas = new object();

        /// <summary>
        /// Public and writable, so code can read or replace the instance directly instead of going
        /// through Instance.
        /// </summary>
        public static CacheDosIndicadores _instance;

        public List<int> Planejadas { get; set; }
        public List<int> Finalizadas { get; set; }
        public List<int> EmExecucao { get; set; }
        public List<int> ComAtraso { get; set; }
        public List<int> NaoExecutadas { get; set; }
        public List<int> NaoIniciadas { get; set; }
        public List<int> ComTrocas { get; set; }

        public static CacheDosIndicadores Instance
        {
            get
            {
                // Creates the instance on first access and returns the same object after that.
                _instance = _instance ?? new CacheDosIndicadores();
                return _instance;
            }
        }

        public void AddComAtraso(int codigoFCV)
        {
            lock (blockComAtraso)
            {
                if (ComAtraso == null)
                    ComAtraso = new List<int>();

                // Adds the code only when it is absent, so each code appears at most once: adding
                // 42 twice leaves a single 42.
                if (ComAtraso.Count(x => x == codigoFCV) == 0)
                    ComAtraso.Add(codigoFCV);
            }
        }

        public int BuscarQdtComAtraso()
        {
            // Reads under the same lock as the writers. A null list means nothing was ever added, so the
            // count is 0.
            lock (blockComAtraso)
            {
                // Distinct means duplicates placed through the public setter are counted once; the
                // list [5, 5, 8] gives 2.
                return ComAtraso != null ? ComAtraso.Distinct().Count() : 0;
            }
        }

        public void RemoveComAtraso(int codigoFCV)
        {
            lock (blockComAtraso)
            {
                // List.Remove deletes the first match, and because the add keeps codes unique,
                // that is the only one. With a null list or a missing code, nothing changes.
                if (ComAtraso != null && ComAtraso.Any(x => x == codigoFCV))
                    ComAtraso.Remove(codigoFCV);
            }
        }
        public void ClearComAtraso()
        {
            lock (blockComAtraso)
            {
                // Empties the list but keeps the instance, so later adds reuse it instead of
                // creating a new one.
                if (ComAtraso != null)
                    ComAtraso.Clear();
            }
        }

        public void AddNaoExecutadas(int codigoFCV)
        {
            lock (blockNaoExecutadas)
            {
                if (NaoExecutadas == null)
                    NaoExecutadas = new List<int>();

                if (NaoExecutadas.Count(x => x == codigoFCV) == 0)
                    NaoExecutadas.Add(codigoFCV);
            }
        }

        /// <summary>
        /// Works like BuscarQdtComAtraso, but uses the NaoExecutadas lock and list.
        /// </summary>
        public int BuscarQdtNaoExecutadas()
        {
            lock (blockNaoExecutadas)
            {
                return NaoExecutadas != null ? NaoExecutadas.Distinct().Count() : 0;
            }
        }

        public void RemoveNaoExecutadas(int codigoFCV)
        {
            lock (blockNaoExecutadas)
            {
                // No-op when the list is null or lacks the code.
                if (NaoExecutadas != null && NaoExecutadas.Any(x => x == codigoFCV))
                    NaoExecutadas.Remove(codigoFCV);
            }
        }

        public void ClearNaoExecutadas()
        {
            lock (blockNaoExecutadas)
            {
                if (NaoExecutadas != null)
                    NaoExecutadas.Clear();
            }
        }

        public void AddNaoIniciadas(int codigoFCV)
        {
            // Uses the NaoIniciadas lock, so this category is guarded apart from the other two.
            lock (blockNaoiniciadas)
            {
                if (NaoIniciadas == null)
                    NaoIniciadas = new List<int>();

                if (NaoIniciadas.Count(x => x == codigoFCV) == 0)
                    NaoIniciadas.Add(codigoFCV);
            }
        }

        public int BuscarQdtNaoIniciadas()
        {
            lock (blockNaoiniciadas)
            {
                // Returns 0 until the first AddNaoIniciadas creates the list.
                return NaoIniciadas != null ? NaoIniciadas.Distinct().Count() : 0;
            }
        }

        public void RemoveNaoIniciadas(int codigoFCV)
        {
            lock (blockNaoiniciadas)
            {
                if (NaoIniciadas != null && NaoIniciadas.Any(x => x == codigoFCV))
                    NaoIniciadas.Remove(codigoFCV);
            }
        }

        public void ClearNaoIniciadas()
        {
            lock (blockNaoiniciadas)
            {
                if (NaoIniciadas != null)
                    NaoIniciadas.Clear();
            }
        }
    }
}
