/*
 * Entity Framework configuration that maps VeiculoUltimaPosicao onto the VEICULO_ULTIMA_POSICAO
 * table in the Firebird schema. The constructor sets the key, then the required fields and
 * fixed-length text limits, then each column name, and the model builder applies it all when the
 * model is built. Where the property name and the column name differ, only the HasColumnName call
 * links them.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;        // DatabaseGeneratedOption
using Microsoft.Win32;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using InfraEstrutura.Geral.Database;
using InfraEstrutura.Geral.Database.Extensions;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.GenericasExtensions;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class VeiculoUltimaPosicaoMap : EntityTypeConfiguration<VeiculoUltimaPosicao>
    {
        public VeiculoUltimaPosicaoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Vehicle and device codes are marked required, so the model treats both as
            // non-optional.
            this.Property(t => t.CodigoVeiculo).IsRequired();
            this.Property(t => t.CodigoDispositivo).IsRequired();
            // Parado is a required fixed one-character column, so the flag is stored as a single
            // character.
            this.Property(t => t.Parado).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Endereco).IsFixedLength().HasMaxLength(64);
            this.Property(t => t.Bairro).IsFixedLength().HasMaxLength(64);
            this.Property(t => t.Cidade).IsFixedLength().HasMaxLength(64);
            // The state code is limited to two fixed characters.
            this.Property(t => t.Uf).IsFixedLength().HasMaxLength(2);
            this.Property(t => t.Tipo).IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("VEICULO_ULTIMA_POSICAO", "Firebird");
            // This is the same Codigo property as above, so it keeps both its identity setting and
            // this column name.
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.DataHora).HasColumnName("DATAHORA");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Velocidade).HasColumnName("VELOCIDADE");
            this.Property(t => t.SinalCelular).HasColumnName("SINALCELULAR");
            this.Property(t => t.SinalGps).HasColumnName("SINALGPS");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATAHORA_INSERCAO");
            this.Property(t => t.Parado).HasColumnName("PARADO");
            this.Property(t => t.Direcao).HasColumnName("DIRECAO");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.Bairro).HasColumnName("BAIRRO");
            this.Property(t => t.Cidade).HasColumnName("CIDADE");
            this.Property(t => t.Uf).HasColumnName("UF");
            // The two odometer properties go to HODOMETRO and HODOMETRO_SOBRA, so renaming either
            // property leaves its column unchanged.
            this.Property(t => t.Hodometro1).HasColumnName("HODOMETRO");
            this.Property(t => t.Hodometro2).HasColumnName("HODOMETRO_SOBRA");
            this.Property(t => t.Horimetro).HasColumnName("HORIMETRO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
        }
    }
}
