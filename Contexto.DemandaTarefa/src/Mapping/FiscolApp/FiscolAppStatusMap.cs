/*
 * Entity Framework fluent configuration that maps FiscolAppStatus to table FISCOLAPP_STATUS in
 * schema Firebird. Codigo is a database-generated identity key, and every other property maps to
 * its own upper-case column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.FiscolApp;

namespace Contexto.DemandaTarefa.Mapping.FiscolApp
{
    public class FiscolAppStatusMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<FiscolAppStatus>
    {
        public FiscolAppStatusMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FISCOLAPP_STATUS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoSessao).HasColumnName("CODIGO_SESSAO");
            // GSM and GPS are non-nullable ints, so by convention Entity Framework treats these
            // columns as required without any extra call.
            this.Property(t => t.GSM).HasColumnName("GSM");
            this.Property(t => t.GPS).HasColumnName("GPS");
            this.Property(t => t.VersaoApp).HasColumnName("VERSAO_APP");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
        }
    }
}
