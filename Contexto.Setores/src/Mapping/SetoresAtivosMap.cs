/*
 * Maps SetorAtivo onto SETORES_ATIVOS in the Firebird schema. Codigo is a key the database
 * generates. Controle is capped at 64 characters, and DataHoraInsercao must be present. The
 * remaining properties, namely the company, sector, vehicle and status codes and several
 * timestamps, are bound to their columns by name without further limits.
 */
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class SetoresAtivosMap : EntityTypeConfiguration<Entidades.SetorAtivo>
    {
        public SetoresAtivosMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Properties
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            
            // Controle is limited to 64 characters but is not marked required, so it may be null.
            // EF validation rejects a longer string before the insert.
            Property(t => t.Controle)
                .HasMaxLength(64);

            // DataHoraInsercao is the only property besides the key that is explicitly required,
            // so the model marks its column non-nullable.
            Property(t => t.DataHoraInsercao)
                .IsRequired();

            // Table & Column Mappings
            ToTable("SETORES_ATIVOS", "Firebird");

            #region Firebird
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.CodigoSetor).HasColumnName("CODIGOSETOR");
            Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            Property(t => t.CodigoStatus).HasColumnName("CODIGOSTATUS");
            Property(t => t.Controle).HasColumnName("CONTROLE");
            Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");
            Property(t => t.DataHoraPrevisto).HasColumnName("DATAHORA_PREVISTO");
            Property(t => t.DataHoraInicioColeta).HasColumnName("DATAHORA_INICIO_COLETA");
            Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            Property(t => t.DataHoraUltimoEvento).HasColumnName("DATAHORA_ULTIMOEVENTO");
            // CodigoSetorRealizado is mapped next to CodigoSetor as a separate column
            // (CODIGOSETOR_REALIZADO). Neither is declared as a relationship here, so both are
            // ordinary values in this model.
            Property(t => t.CodigoSetorRealizado).HasColumnName("CODIGOSETOR_REALIZADO");
            Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            #endregion
        }
    }
}
