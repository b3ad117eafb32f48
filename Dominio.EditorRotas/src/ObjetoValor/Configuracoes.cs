/*
 * Settings fetched per company code: identifier and efficiency integers, a grid page size, a set
 * of on/off editor flags and a map style.
 */
using Dominio.EditorRotas.Enumeradores;
namespace Dominio.EditorRotas.ObjetoValor
{
    public class Configuracoes
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int EficienciaSetor { get; set; }
        public int EficienciaOperacao { get; set; }
        /// <summary>
        /// No range is enforced here, so zero or negative page sizes pass through as received.
        /// </summary>
        public int PaginacaoGrid { get; set; }

        // configuracoes editor rotas
        public bool Setor { get; set; }
        public bool Pacmans { get; set; }
        public bool Vertices { get; set; }
        public bool Rotas { get; set; }
        public bool InicioFim { get; set; }
        public bool Sentido { get; set; }
        public EStyleMapa StyleMapa { get; set; }

        #endregion

    }
}
