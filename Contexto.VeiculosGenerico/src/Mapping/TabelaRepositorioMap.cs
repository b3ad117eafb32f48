using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class TabelaRepositorioMap : EntityTypeConfiguration<TabelaRepositorio>
    {
        public TabelaRepositorioMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Sessao is limited to 64 characters; longer values fail EF validation.
            Property(t => t.Sessao).HasMaxLength(64);

            ToTable("TABELAS_REPOSITORIO", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.Sessao).HasColumnName("SESSAO");
            Property(t => t.DataHora).HasColumnName("DATAHORA");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            Property(t => t.IdFuncao).HasColumnName("ID_FUNCAO");
            // Hodometro1 and Hodometro2 map to HODOMETRO and HODOMETRO_SOBRA. The property
            // suffixes do not appear in the columns, so this mapping is the only link.
            Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
        }
    }
}
