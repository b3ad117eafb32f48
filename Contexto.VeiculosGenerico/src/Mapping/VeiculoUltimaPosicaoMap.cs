/*
 * Entity Framework configuration that maps VeiculoUltimaPosicao onto the VEICULO_ULTIMA_POSICAO
 * table in the Firebird schema. The constructor first sets the key and column constraints, then
 * the table and column names. It takes effect only once registered with a model builder.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculoUltimaPosicaoMap: EntityTypeConfiguration<VeiculoUltimaPosicao>
    {
        public VeiculoUltimaPosicaoMap()
        {
            this.HasKey(t => t.Codigo);

            // Codigo is generated by the database on insert, so Entity Framework leaves it out of
            // INSERT statements and reads the new value back afterwards.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.CodigoVeiculo).IsRequired();

            this.Property(t => t.CodigoDispositivo).IsRequired();

            // Parado is a required column; IsFixedLength with HasMaxLength(1) maps it as a
            // fixed-width one-character column rather than a variable-length string.
            this.Property(t => t.Parado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // The database pads fixed-length text columns to their full width, so a 10-character
            // Endereco may come back padded with trailing spaces up to 64 characters.
            this.Property(t => t.Endereco)
                .IsFixedLength()
                .HasMaxLength(64);

            this.Property(t => t.Bairro)
                .IsFixedLength()
                .HasMaxLength(64);

            this.Property(t => t.Cidade)
                .IsFixedLength()
                .HasMaxLength(64);

            this.Property(t => t.Uf)
                .IsFixedLength()
                .HasMaxLength(2);

            this.Property(t => t.Tipo)
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("VEICULO_ULTIMA_POSICAO", "Firebird");

            this.Property(t => t.Codigo)
                .HasColumnName("CODIGO");

            this.Property(t => t.CodigoVeiculo)
                .HasColumnName("CODIGOVEICULO");

            this.Property(t => t.CodigoDispositivo)
                .HasColumnName("CODIGODISPOSITIVO");

            this.Property(t => t.DataHora)
                .HasColumnName("DATAHORA");

            this.Property(t => t.Longitude)
                .HasColumnName("LONGITUDE");

            this.Property(t => t.Latitude)
                .HasColumnName("LATITUDE");

            this.Property(t => t.Velocidade)
                .HasColumnName("VELOCIDADE");

            this.Property(t => t.SinalCelular)
                .HasColumnName("SINALCELULAR");

            this.Property(t => t.SinalGps)
                .HasColumnName("SINALGPS");

            this.Property(t => t.DataHoraInsercao)
                .HasColumnName("DATAHORA_INSERCAO");

            this.Property(t => t.Parado)
                .HasColumnName("PARADO");

            this.Property(t => t.Direcao)
                .HasColumnName("DIRECAO");

            this.Property(t => t.Endereco)
                .HasColumnName("ENDERECO");

            this.Property(t => t.Bairro)
                .HasColumnName("BAIRRO");

            this.Property(t => t.Cidade)
                .HasColumnName("CIDADE");

            this.Property(t => t.Uf)
                .HasColumnName("UF");

            // Property and column names differ here: Hodometro1 maps to HODOMETRO and Hodometro2
            // maps to HODOMETRO_SOBRA, so raw queries must use those column names.
            this.Property(t => t.Hodometro1)
                .HasColumnName("HODOMETRO");

            this.Property(t => t.Hodometro2)
                .HasColumnName("HODOMETRO_SOBRA");

            this.Property(t => t.Horimetro)
                .HasColumnName("HORIMETRO");

            this.Property(t => t.Tipo)
                .HasColumnName("TIPO");

        }
    }
}
