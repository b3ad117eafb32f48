using System.Collections.Generic;

namespace Area.Autenticador.ViewModel
{
	public class AplicativosAutenticadorViewModel
	{
		public AplicativosAutenticadorViewModel()
		{
			AplicativosFavoritos = new List<AplicativoViewModel>();
			AplicativosHome = new List<AplicativoViewModel>();
		}

		public List<AplicativoViewModel> AplicativosFavoritos { get; set; }

		public List<AplicativoViewModel> AplicativosHome { get; set; }

		public List<int> TodosAplicativos { get; set; }
	}
}
