/*
 * Maps the LinhaTerminalPontoOnibus entity onto the LINHAS_TERMINAIS_PONTO_ONIBUS table in the
 * Firebird schema. The map gives it a database-generated key, explicit column names and a required
 * link to LinhaEnlacePontoOnibus. That link's LinhasTerminaisPontosOnibus collection lists these
 * rows.
 */
using Contexto.CadastroFormas.Entidades;
using System.Data.Entity.Infrastructure.Annotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.CadastroFormas.Mapping
{
    public class LinhaTerminalPontoOnibusMap : EntityTypeConfiguration<LinhaTerminalPontoOnibus>
    {
        public LinhaTerminalPontoOnibusMap()
        {

            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo)
            .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("LINHAS_TERMINAIS_PONTO_ONIBUS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            // The column name is abbreviated (ENL), so it cannot be derived from the property
            // name.
            Property(t => t.CodigoLinhaEnlacePontoOnibus).HasColumnName("CODIGO_LINHA_ENL_PONTO_ONIBUS");
            // CodigoLinhaTerminal is mapped only as a column; no navigation or relationship is
            // configured for it in this class.
            Property(t => t.CodigoLinhaTerminal).HasColumnName("CODIGO_LINHA_TERMINAL");
            Property(t => t.DataHoraRealizadaPassagem).HasColumnName("HORA_REALIZADA_PASSAGEM");
            Property(t => t.DataHoraRealizadaParada).HasColumnName("HORA_REALIZADA_PARADA");

            // Relationships
            HasRequired(t => t.LinhaEnlacePontoOnibus)
                .WithMany(t => t.LinhasTerminaisPontosOnibus)
                .HasForeignKey(d => d.CodigoLinhaEnlacePontoOnibus);
        }
    }
}
