/*
 * Builds a trimmed copy of a line's planning from LinhaEnlace entities: link codes with ordered
 * itineraries, detours, active shapes and controls. SetValues fills the lists during construction,
 * and SetControles adds controls afterwards. The Controles, Formas and EnlacesDesvios getters tidy
 * the data on every read. Several steps null navigation properties or reorder collections on the
 * very entity instances passed in, so any caller holding those objects sees the changes.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Enumeradores;
using Dominio.Operacao.Especificacao.Comparador;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Operacao.ObjetoValor
{
    public class PlanejamentoDE
    {
        private List<LinhaEnlace> _enlaces;
        private List<LinhaEntidade> _controles;
        private List<Forma> _formas;
        private List<EnlaceDesvio> _enlacesDesvios;

        public string DescricaoLinha { get; set; }

        public List<LinhaEnlace> Enlaces
        {
            get
            {
                return _enlaces;
            }
        }

        public List<LinhaEntidade> Controles
        {
            get
            {
                // Duplicates are removed with ComparadorLinhaEntidade. A new list is returned on
                // each read, so adding to it leaves the stored controls unchanged.
                return _controles.Distinct(ComparadorLinhaEntidade.Instance).ToList();
            }
        }

        public List<Forma> Formas
        {
            get
            {
                // Every read mutates the stored Forma objects: it clears both link collections and
                // replaces Coordenadas with a copy ordered by Sequencia.
                if (_formas != null && _formas.Count > 0)
                {
                    _formas.ForEach(x => x.LinhasFormas = null);
                    _formas.ForEach(x => x.LinhasTerminaisFormas = null);
                    _formas.ForEach(x => x.Coordenadas = x.Coordenadas.OrderBy(r => r.Sequencia).ToList());
                }
                return _formas;
            }
        }

        public List<EnlaceDesvio> EnlacesDesvios
        {
            get
            {
                if (_enlacesDesvios != null && _enlacesDesvios.Count > 0)
                {
                    // Every read clears each detour's LinhaEnlace and reorders its Pontos by
                    // Sequencia, on the instances taken from the source links.
                    _enlacesDesvios.ForEach(x => x.LinhaEnlace = null);
                    _enlacesDesvios.ForEach(x => x.Pontos = x.Pontos.OrderBy(r => r.Sequencia).ToList());
                }

                return _enlacesDesvios;
            }
        }

        public PlanejamentoDE()
        {
            _enlaces = new List<LinhaEnlace>();
            _enlacesDesvios = new List<EnlaceDesvio>();
            _formas = new List<Forma>();
            _controles = new List<LinhaEntidade>();
        }

        public PlanejamentoDE(IEnumerable<LinhaEnlace> enlaces)
        {
            _enlaces = new List<LinhaEnlace>();
            _enlacesDesvios = new List<EnlaceDesvio>();
            _formas = new List<Forma>();
            _controles = new List<LinhaEntidade>();

            SetValues(enlaces);
        }

        private void SetValues(IEnumerable<LinhaEnlace> enlaces)
        {
            foreach (var enlace in enlaces)
            {
                // Clears each itinerary's back-reference on the source entity in parallel. Each
                // item is written by only one thread.
                enlace.LinhasEnlacesItinerarios.AsParallel().ForAll(i => i.LinhaEnlace = null);
                // Only Codigo and the Sequencia-ordered itineraries go into the new LinhaEnlace;
                // the source link's other properties are left out.
                _enlaces.Add(new LinhaEnlace
                {
                    Codigo = enlace.Codigo,
                    LinhasEnlacesItinerarios = enlace.LinhasEnlacesItinerarios.OrderBy(r => r.Sequencia).ToList()
                });

                _enlacesDesvios.AddRange(enlace.EnlacesDesvios);
            }

            // linhasFormas is lazy and is enumerated twice, once by ForAll and once by the filter
            // below, so enlaces must be re-enumerable.
            var linhasFormas = enlaces.SelectMany(r => r.Linha.LinhasFormas);
            // Overwrites each Forma's Codigo with its LinhaForma's group code before the shapes
            // are filtered and deduplicated.
            linhasFormas.AsParallel().ForAll(lf => lf.Forma.Codigo = lf.CodigoGrupo);

            var statusForma = StatusForma.Ativa.GetHashCode();
            // Keeps only shapes whose status equals StatusForma.Ativa, deduplicates them with
            // ComparadorForma, and replaces the empty list set in the constructor.
            _formas = linhasFormas.Where(x => x.Forma.StatusForma == statusForma).Select(r => r.Forma).Distinct(ComparadorForma.Instance).ToList();
        }

        public void SetControles(IList<LinhaEntidade> controles)
        {
            // Appends without checking for duplicates; they are filtered when Controles is read.
            // AddRange throws on a null argument.
            _controles.AddRange(controles);
        }
    }
}
