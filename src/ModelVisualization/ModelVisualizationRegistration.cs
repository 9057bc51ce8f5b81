/*
 * Pairs a view type with a model type, plus a LoadImmediately flag.
 */
using System;

namespace Rendazo.ApplicationModel.ModelVisualization
{
    public class ModelVisualizationRegistration
    {
        public Type ViewType { get; set; }

        public Type ModelType { get; set; }

        public bool LoadImmediately { get; set; }
    }
}
