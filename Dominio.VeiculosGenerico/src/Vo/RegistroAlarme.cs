using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Vo
{
    /// <summary>
    /// Travas de alarmes de uma conexão, como VeiculosGenericoComandoServicoCache as guarda no cache
    /// (a conexão e os códigos dos alarmes que ela travou).
    /// </summary>
    public class RegistroAlarme
    {
        public string ConnectionId { get; set; }
        public List<int> CodigosAlarmes { get; set; }
    }
}
