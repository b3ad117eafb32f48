/*
 * Builds a terminal shape for the exclusion list views, with centre, radius, colour and an ordered
 * list of coordinates. One constructor starts from a projected coordinate and the full coordinate
 * list, then picks out those of the same entity group. The other copies an existing terminal,
 * creating new coordinate objects. GetCoordenadas serves both paths, and which branch it takes
 * depends on the list passed and on the terminais field.
 */
using Dominio.ListaExclusao.ObjetoValor;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Area.Operacao.ViewModels.ListaExclusao
{
    public class TerminalViewModel
    {
        private ProjetoTerminalCoordenada coordenada;
        private List<ProjetoTerminalCoordenada> terminais;

        public TerminalViewModel(ProjetoTerminalCoordenada coordenada, List<ProjetoTerminalCoordenada> terminais)
        {
            this.coordenada = coordenada;

            Codigo = coordenada.Codigo;
            CodigoGrupoEntidade = coordenada.CodigoGrupoEntidade;
            this.terminais = terminais;
            Descricao = coordenada.Descricao;
            Tipo = coordenada.Tipo;
            // Missing centre coordinates or radius become 0.
            CentroLatitude = coordenada.CentroLatitude ?? 0;
            CentroLongitude = coordenada.CentroLongitude ?? 0;
            Raio = coordenada.Raio ?? 0;
            Cor = coordenada.Cor;
            // Runs last because GetCoordenadas reads the coordenada and terminais fields set
            // above; passing an empty list forces the filtering branch.
            Coordenadas = GetCoordenadas(new List<TerminalCoordenadasViewModel>());
        }

        public TerminalViewModel(TerminalViewModel terminal)
        {
            Codigo = terminal.Codigo;
            CodigoGrupoEntidade = terminal.CodigoGrupoEntidade;
            Descricao = terminal.Descricao;
            // Here terminais is still null when GetCoordenadas runs, so a terminal with no
            // coordinates yields an empty list rather than a lookup.
            Coordenadas = GetCoordenadas(terminal.Coordenadas);
            terminais = null;
            Tipo = terminal.Tipo;
            CentroLatitude = terminal.CentroLatitude;
            CentroLongitude = terminal.CentroLongitude;
            Raio = terminal.Raio;
            Cor = terminal.Cor;
        }

        public int Codigo { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public string Descricao { get; set; }
        public int Tipo { get; set; }
        public int CentroLatitude { get; set; }
        public int CentroLongitude { get; set; }
        public int Raio { get; set; }
        public string Cor { get; set; }

        private List<TerminalCoordenadasViewModel> GetCoordenadas(List<TerminalCoordenadasViewModel> coordenadas)
        {
            List<TerminalCoordenadasViewModel> listaCoordenada = new List<TerminalCoordenadasViewModel>();

            // A non-empty input list is copied item by item into new coordinate objects; an empty
            // or null one falls through to the filter over terminais.
            if (coordenadas != null && coordenadas.Count > 0)
            {
                foreach (TerminalCoordenadasViewModel item in coordenadas)
                {
                    listaCoordenada.Add(new TerminalCoordenadasViewModel(item));
                }
            }
            else
            {
                if (terminais != null)
                {
                    // Keeps coordinates of the same entity group as the source coordinate, ordered
                    // by Sequencia; e.g. group 7 entries with sequences 3 and 1 plus a group 9
                    // entry give the two group 7 points in order 1, 3.
                    List<ProjetoTerminalCoordenada> coordenadasTerminal = terminais.Where(r => r.CodigoGrupoEntidade == coordenada.CodigoGrupoEntidade)
                                                                                    .OrderBy(x => x.Sequencia)
                                                                                    .ToList();
                    if (coordenadasTerminal != null && coordenadasTerminal.Count > 0)
                    {
                        foreach (ProjetoTerminalCoordenada item in coordenadasTerminal)
                        {
                            listaCoordenada.Add(new TerminalCoordenadasViewModel(item));
                        }
                    }
                }
            }

            // Returns a new list in every case, empty when nothing matched.
            return listaCoordenada;
        }

        public List<TerminalCoordenadasViewModel> Coordenadas { get; set; }
    }
}
