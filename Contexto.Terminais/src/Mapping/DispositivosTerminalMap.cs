/*
 * Maps DispositivosTerminal to the DISPOSITIVOS_TERMINAL table under the schema name Firebird and
 * gives each property its column. It also links devices to Paineis many-to-many through the
 * PAINEL_DISPOSITIVOS join table.
 */
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class DispositivosTerminalMap : EntityTypeConfiguration<DispositivosTerminal>
    {
        public DispositivosTerminalMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            // With Identity, the database fills CODIGO on insert, so EF leaves the column out of
            // the INSERT and reads the new value back after SaveChanges.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Table & Column Mappings
            ToTable("DISPOSITIVOS_TERMINAL", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.Ativo).HasColumnName("ATIVO");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            Property(t => t.DataAtualizacaoStatus).HasColumnName("DATA_ATUALIZACAO_STATUS");
            // The left key belongs to this entity, so CODIGO_DISPOSITIVO holds
            // DispositivosTerminal.Codigo and CODIGO_PAINEL holds Paineis.Codigo. PaineisMap
            // declares the same link from the other side with the keys swapped to match.
            HasMany(c => c.Paineis)
                .WithMany(i => i.Dispositivos)
                .Map(t => t.MapLeftKey("CODIGO_DISPOSITIVO")
                    .MapRightKey("CODIGO_PAINEL")
                    .ToTable("PAINEL_DISPOSITIVOS"));
        }
    }
}
