/*
 * Merges the skinned meshes under one or more cloth transforms into a single new mesh on the
 * body's SkinnedMeshRenderer, adding that renderer if absent. Every SkinnedMeshRenderer under each
 * non-null cloth, inactive ones included, contributes its shared mesh and all its shared
 * materials. Each of its bones is swapped for a same-named body transform. The combined mesh, bone
 * list and material list all follow the order in which renderers were collected.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Talmenix.Uno
{
    public class TransformUtil
    {
        public TransformUtil()
        {
            
        }

        public static void ChangeCloth(Transform playerBody, params Transform[] cloth)
        {
            // A null body or null array makes the call a silent no-op.
            if (null == playerBody || null == cloth)
            {
                return;
            }

            List<SkinnedMeshRenderer> listClothSke = new List<SkinnedMeshRenderer>();
            for (int i = 0; i < cloth.Length; i++)
            {
                if (cloth[i] != null)
                {
                    listClothSke.AddRange(cloth[i].GetComponentsInChildren<SkinnedMeshRenderer>(true));
                }
            }

            // With no renderers found, the body's existing renderer and mesh are left untouched.
            if (listClothSke.Count == 0)
            {
                return;
            }

            // This includes the body itself but only active descendants, since no includeInactive
            // flag is passed, so inactive body bones never match.
            Transform[] BodyBones = playerBody.GetComponentsInChildren<Transform>();
            List<CombineInstance> combineInstances = new List<CombineInstance>();
            List<Material> listMaterials=new List<Material>();
            List<Transform> listBones = new List<Transform>();
            for (int i = 0; i < listClothSke.Count; i++)
            {
                SkinnedMeshRenderer skm = listClothSke[i];
                CombineInstance ci = new CombineInstance();
                ci.mesh = skm.sharedMesh;
                combineInstances.Add(ci);

                listMaterials.AddRange(skm.sharedMaterials);

                //找相应的bone
                for (int j = 0; j < skm.bones.Length; j++)
                {
                    Transform bone = skm.bones[j];
                    for (int n = 0; n < BodyBones.Length; n++)
                    {
                        // The first body transform with the same name wins. A bone name with no
                        // match keeps the cloth's own bone, so the bones stay in line with the
                        // mesh's bone weights.
                        if (skm.bones[j].name == BodyBones[n].name)
                        {
                            bone = BodyBones[n];
                            break;
                        }
                    }
                    listBones.Add(bone);
                }
            }

            SkinnedMeshRenderer sm = playerBody.GetComponent<SkinnedMeshRenderer>();
            if (null == sm)
            {
                sm = playerBody.gameObject.AddComponent<SkinnedMeshRenderer>();
            }

            sm.sharedMesh = new Mesh();
            // With mergeSubMeshes false, each CombineInstance becomes its own submesh. With
            // useMatrices false, vertex positions are not transformed.
            sm.sharedMesh.CombineMeshes(combineInstances.ToArray(),false,false);
            // Renderers were found, so at least one cloth entry is non-null and Find cannot return
            // null here.
            sm.sharedMesh.name = System.Array.Find(cloth, c => c != null).name;
            sm.bones = listBones.ToArray();
            sm.materials = listMaterials.ToArray();
        }
    }
}
