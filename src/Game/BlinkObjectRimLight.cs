/*
 * Flashes a rim color on a model for a set duration: SetEnable(true) swaps its materials to a
 * rim-light shader, OnUpdate animates the rim color, and the normal effect comes back when time
 * runs out or SetEnable(false) is called.
 */
using UnityEngine;

public class BlinkObjectRimLight {
    /// <summary>
    /// Looked up once, the first time the class is used, and shared by every instance.
    /// </summary>
    private static Shader sh = ShaderManager.GetInstance().FindShader("T1/ModelEffect/RimLight", true);

    public void OnUpdate()
    {
       
        if (this.modelData != null && this.enabled)
        {
            Material[] matList = modelData.GetCopyMaterials();
            if (matList != null)
            {
                Color curColor = Color.black;
                // The sine makes one full period over the duration. First quarter: black to
                // srcColor as sine rises 0 to 1; middle half: srcColor to dstColor as 0.5·sin +
                // 0.5 falls 1 to 0; last quarter: dstColor to black as -sin falls 1 to 0. With 0.3
                // s the boundaries are 0.075 s and 0.225 s.
                if (4 * this.accuTime >= this.duration * 3) 
                {   
                    curColor = Color.Lerp(Color.black, this.dstColor, -Mathf.Sin(this.accuTime * speed));
                }
                else if (4 * this.accuTime >= this.duration)
                {
                    curColor = Color.Lerp(this.dstColor, this.srcColor, 0.5f * Mathf.Sin(this.accuTime * speed) + 0.5f);   
                }
                else
                {
                    curColor = Color.Lerp(Color.black, this.srcColor, Mathf.Sin(this.accuTime * speed));
                }

                for (int i = 0; i < matList.Length; ++i)
                {
                    if (matList[i] != null)
                    {
                        matList[i].SetColor(ShaderManager.RimColorId, curColor);
                    }
                }

                this.accuTime += Time.unscaledDeltaTime;
                if (this.accuTime >= this.duration)
                {
                    this.SetEnable(false);
                }
            }
        }
    }

    public void SetEnable(bool flag)
    {
        if (this.modelData != null)
        {
            if (flag)
            {
                this.modelData.ChangeMaterialShader(BlinkObjectRimLight.sh);
                this.modelData.ChangeMaterialFloat(ShaderManager.RimPower, rimPower);
                
                this.enabled = true;
                this.accuTime = 0.0f;

                OnUpdate();
            }
            else
            {
                this.enabled = false;
                // Restores the model's normal materials, undoing the shader swap.
                modelData.SetNormalEffect();
            }
        }
    }

    public void SetArg(ModelObject model, float dur, float _rimPower, Color _srcColor, Color _dstColor)
    {
        this.enabled = false;
        this.modelData = model;
        this.duration = dur;
        // 2π over the duration; 0.3 s gives about 20.9 radians per second.
        this.speed = Mathf.PI / this.duration * 2;
        this.rimPower = _rimPower;
        this.srcColor = _srcColor;
        this.dstColor = _dstColor;
    }

    public void Clear()
    {
        this.enabled = false;
        this.modelData = null;
    }

    private float duration       =  0.3f;
    private float rimPower       =  1.0f;
    private Color srcColor       =  Color.black;
    private Color dstColor       =  Color.yellow;

    private float speed;

    private bool enabled;
    private float accuTime;
    private ModelObject modelData;
}
