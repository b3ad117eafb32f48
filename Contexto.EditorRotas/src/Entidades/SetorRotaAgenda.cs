/*
 * Plain data record that holds, for the route in CodigoRota, one string field per weekday from
 * Segunda through Domingo, and nothing here limits their values.
 */
namespace Contexto.EditorRotas.Entidades
{
    public class SetorRotaAgenda
    {
        public int Codigo { get; set; }
        public int CodigoRota { get; set; }
        public string Segunda { get; set; }
        public string Terca { get; set; }
        public string Quarta { get; set; }
        public string Quinta { get; set; }
        public string Sexta { get; set; }
        public string Sabado { get; set; }
        public string Domingo { get; set; }
    }
}
