/*
 * Maps Paineis to the PAINEIS table under the schema name Firebird and declares its many-to-many
 * link with DispositivosTerminal through PAINEL_DISPOSITIVOS.
 */
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;
    

namespace Contexto.Terminais.Mapping
{
    public class PaineisMap : EntityTypeConfiguration<Paineis>
    {
        public PaineisMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);            
            // The database generates CODIGO on insert, and EF writes the value back into Codigo
            // after SaveChanges.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("PAINEIS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.ConfigSerial).HasColumnName("CONFIG_SERIAL");
            Property(t => t.CodigoLocal).HasColumnName("CODIGO_LOCAL");
            Property(t => t.DescricaoLocal).HasColumnName("DESCICAO_LOCAL");            
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            // Seen from Paineis, the left key is CODIGO_PAINEL, which mirrors
            // DispositivosTerminalMap. Both sides name the same join table and key columns. This
            // ToTable call has no schema argument, so the join table takes the model's default
            // schema instead of Firebird.
            HasMany(c => c.Dispositivos)
                .WithMany(i => i.Paineis)
                .Map(t => t.MapLeftKey("CODIGO_PAINEL")
                    .MapRightKey("CODIGO_DISPOSITIVO")
                    .ToTable("PAINEL_DISPOSITIVOS"));
           

        }
    }
}
