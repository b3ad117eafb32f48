using Contexto.Veiculos.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps RFID tag reads taken during a bus stop passage.
    /// </summary>
    public class LinhaTerminalPontoOnibusRFIDMap : EntityTypeConfiguration<LinhaTerminalPontoOnibusRFID>
    {
        public LinhaTerminalPontoOnibusRFIDMap()
        {

            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("LINHAS_TERM_PONTO_ONIBUS_RFID", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // Only the link to the stop passage is configured as a relationship; the terminal code
            // is a plain column.
            Property(t => t.CodigoLinhaTerminal).HasColumnName("CODIGO_LINHAS_TERMINAIS");
            Property(t => t.CodigoLinhaTerminalPontoOnibus).HasColumnName("CODIGO_LINHAS_TERM_PONTO_ONIBUS");
            Property(t => t.RFID).HasColumnName("RFID");

            // Relationships
            HasRequired(t => t.LinhaTerminalPontoOnibus)
                .WithMany(t => t.RFIDs)
                .HasForeignKey(t => t.CodigoLinhaTerminalPontoOnibus);
        }
    }
}
