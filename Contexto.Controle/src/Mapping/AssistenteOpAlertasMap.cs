/*
 * Tells Entity Framework how the AssistenteOpAlertas entity maps onto the ASSISTENTEOP_ALERTAS
 * table: its key, one length limit, and a column name for each property.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades;

namespace Contexto.Controle.Mapping
{
    public class AssistenteOpAlertasMap : EntityTypeConfiguration<AssistenteOpAlertas>
    {
        public AssistenteOpAlertasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            // Descricao is limited to 50 characters in the model, and longer text fails EF
            // validation on save unless validation is turned off.
            this.Property(t => t.Descricao)
                .HasMaxLength(50);

            // Table & Column Mappings
            this.ToTable("ASSISTENTEOP_ALERTAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Critico).HasColumnName("CRITICO");
            this.Property(t => t.Icone).HasColumnName("ICONE");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // Only Codigo is marked as database generated, so EF writes whatever DataInsercao
            // holds and the caller must set it.
            this.Property(t => t.DataInsercao).HasColumnName("DATA_INSERCAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
        }
    }
}
